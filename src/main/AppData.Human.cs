/*
 * Keeps the list of people on the map, builds each building's queue from the people's own queue
 * fields, and adds or removes the counter staff. GetQueue scans humans_ on every call and sorts
 * the matches by ticket number; GetQueueHuman and GetQueueNum read from that fresh list.
 * SweepHumans drops removed people, detaches them from queues and homes, then calls UpdateStaff.
 * UpdateStaff gives each finished building that has a counter cell a staff member at the front of
 * its humans_. Only customers that are not removed are saved, and staff are rebuilt by UpdateStaff
 * after loading.
 */
using System.Collections.Generic;
using java.io;
using java.util;
using kairo.unity.util;
using game;
namespace main
{
	public partial class AppData
	{
		public Vector humans_;
		// 行列の到着順の番号
		internal int queueTicket_;

		// (xi, yi) を基点とする建物の行列（利用中の人を含む）の index 番目
		public Human GetQueueHuman(int xi, int yi, int type, int index)
		{
			List<Human> q = GetQueue(xi, yi, type);
			// An index past the end gives null instead of throwing, so callers can ask for
			// positions the queue may not have.
			return index < q.Count ? q[index] : null;
		}

		public int GetQueueNum(int xi, int yi, int type)
		{
			return GetQueue(xi, yi, type).Count;
		}

		// 到着順、向かっている途中の人はその後ろ
		internal List<Human> GetQueue(int xi, int yi, int type)
		{
			List<Human> q = new List<Human>();
			for (int i = 0; i < humans_.Size(); i++) {
				Human h = (Human)humans_.ElementAt(i);
				if (h.removed_ || h.queueType_ == -1 || h.queueXi_ != xi || h.queueYi_ != yi || h.type_ != type) continue;
				int k = q.Count;
				while (k > 0 && q[k - 1].queueNo_ > h.queueNo_) k--;
				q.Insert(k, h);
			}
			return q;
		}

		public void NewGameHumans()
		{
			humans_ = new Vector();
			queueTicket_ = 0;
			UpdateStaff();
		}

		// 去った人を除き、フロントの係員を揃える。humans_ を回すループの外（最後の人の Update）から呼ぶ
		internal void SweepHumans()
		{
			// Walks backwards so RemoveElementAt does not shift entries that are still to be
			// visited.
			for (int i = humans_.Size() - 1; i >= 0; i--) {
				Human h = (Human)humans_.ElementAt(i);
				// A staff member whose building is no longer in the map's building list is marked
				// removed here and dropped in the same pass.
				if (h.type_ == Human.TYPE_STAFF && map_.buildings_.IndexOf(h.work_) == -1) h.removed_ = true;
				if (!h.removed_) continue;
				h.LeaveQueue();
				if (h.type_ == Human.TYPE_CUSTOMER) h.LeaveHome();
				humans_.RemoveElementAt(i);
			}
			UpdateStaff();
		}

		// フロントのカウンターがある建物の humans_ の先頭には係員が居る
		void UpdateStaff()
		{
			for (int i = 0; i < map_.buildings_.Size(); i++) {
				Building b = (Building)map_.buildings_.ElementAt(i);
				// Under construction, or already fronted by staff: skipped, so repeated calls do
				// not add a second staff member.
				if (b.IsConstructing() || (b.humans_.Size() > 0 && ((Human)b.humans_.FirstElement()).type_ == Human.TYPE_STAFF)) continue;
				int[] cell = Human.CounterCell(b);
				if (cell == null) continue;
				Human s = new Human(Human.TYPE_STAFF, CHARA_WAITRESS);
				int[] c = GetCellCenter(cell[0], cell[1]);
				s.x_ = c[0];
				s.y_ = c[1];
				s.work_ = b;
				b.humans_.InsertElementAt(s, 0);
				humans_.AddElement(s);
			}
		}

		// 係員は保存せず、読み込み後に置き直す
		public void SerializeHumans(OutputStream os)
		{
			Vector list = new Vector();
			for (int i = 0; i < humans_.Size(); i++) {
				Human h = (Human)humans_.ElementAt(i);
				if (h.type_ == Human.TYPE_CUSTOMER && !h.removed_) list.AddElement(h);
			}
			StreamUtil.WriteInt(os, queueTicket_);
			StreamUtil.WriteInt(os, list.Size());
			for (int i = 0; i < list.Size(); i++) ((Human)list.ElementAt(i)).Serialize(os, map_.buildings_);
		}

		public void DeserializeHumans(InputStream @is)
		{
			humans_ = new Vector();
			queueTicket_ = StreamUtil.ReadInt(@is);
			int n = StreamUtil.ReadInt(@is);
			for (int i = 0; i < n; i++) {
				Human h = Human.Deserialize(@is, map_.buildings_);
				if (h.home_ != null) h.home_.humans_.AddElement(h);
				if (h.reserve_ != null) h.reserve_.reserveCustomer_ = h;
				humans_.AddElement(h);
			}
			UpdateStaff();
		}
	}
}
