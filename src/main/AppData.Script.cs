/*
 * Runs the game's event scripts, which are rows of int arrays whose first value picks a command
 * (SC_) or a condition (TC_). ExecEvent marks an event as fired and runs its script, and
 * ExecuteScript walks rows from a given line, changing money, flags, stock and discoveries and
 * pushing forms. A run pauses on a talk, event or news form or on a WAIT. It then stores a
 * DelayEvent holding a delay id from GetDelayId and the next line, and GetDelayScript turns that
 * id back into the script. Popups are queued and shown one at a time. Fired flags, extra scripts,
 * pending delays and the popup-script buffer are saved and restored in one fixed order.
 */
using java.io;
using java.lang;
using java.util;
using kairo.unity.ui;
using kairo.unity.util;
using game;
using data;
using form;
namespace main
{
	public partial class AppData
	{
		// Event ids (= the id column of events.txt).
		public static int EVENT_EXPL_BUILD = 1;
		public static int EVENT_EXPL_ITEM = 2;
		public static int EVENT_EXPL_TARGET_CUSTOMER = 3;
		public static int EVENT_EXPL_INVEST = 4;
		public static int EVENT_EXPL_MOOD = 5;
		public static int EVENT_INVEST_GREET = 6;
		public static int EVENT_GUIDEBOOK = 7;
		public static int EVENT_NEW_MERCHANT = 8;
		public static int EVENT_MERCHANT_IN = 9;
		public static int EVENT_MERCHANT_OUT = 10;
		public static int EVENT_PURCHASE_FINISH = 11;
		public static int EVENT_PUMPKIN_INVEST = 12;
		public static int EVENT_PUMPKIN_INVEST2 = 13;
		public static int EVENT_SPRING_GUIDEBOOK = 14;
		public static int EVENT_GOURMET_GUIDEBOOK = 15;
		public static int EVENT_MOOD_GUIDEBOOK = 16;
		public static int EVENT_GUIDEBOOK_ENTRY = 17;
		public static int EVENT_GUIDEBOOK_ENTRY2 = 18;
		public static int EVENT_GUIDEBOOK_ENTRY_FINISH = 19;
		public static int EVENT_GUIDEBOOK_RESULT = 20;
		public static int EVENT_RANKING_PREMIUM = 21;
		public static int EVENT_GUIDEBOOK_CONQUEST1 = 22;
		public static int EVENT_GUIDEBOOK_CONQUEST2 = 23;
		public static int EVENT_INVEST_KAIRO = 24;
		public static int EVENT_GUIDE_ROOM = 25;
		public static int EVENT_GW = 26;
		public static int EVENT_BLOOM = 27;
		public static int EVENT_SECRET_MONEY1 = 28;
		public static int EVENT_PURCHASE_LOT = 29;
		public static int EVENT_ED_START = 30;

		public static int POPUP_ASSIST = 0;
		/// <summary>
		/// Default popup display time in update ticks, used when AddPopupMessage gets only a type
		/// and text.
		/// </summary>
		public static int POPLENGTH = 40;

		// Script opcodes: a script is `op,arg,arg;op,arg` (EventData.ParseScript); TC_ ones are terms.
		const int SC_TALK = 0, SC_EVENTMSG = 1, SC_NEWS = 2, SC_MONEY = 3, SC_FLAG = 4, SC_WAIT = 5,
			SC_ITEM = 6, SC_CHIPMODEL = 7, SC_FIND_CHARA = 8, SC_FIND_CHIP = 9, SC_FIND_ITEM = 10,
			SC_FIND_INVEST = 11, SC_GAME_WAIT = 12, SC_GAME_EVENT = 13, SC_GAME_SCENE = 14,
			SC_PURCHASE_LOT = 15, SC_JINGLE = 16, SC_RIDE_CHARA = 17, SC_INVEST_AGAIN = 18,
			SC_EXEC_EVENT = 19, SC_BOOM = 20, SC_ENTRY_GUIDEBOOK = 21;
		/// <summary>
		/// Condition codes are numbered from 100, apart from the command codes; CheckTermScript
		/// treats any code it does not know as false.
		/// </summary>
		const int TC_YEAR_GE = 100, TC_MONTH_EQ = 101, TC_FLAG_SET = 102, TC_EVENT_DONE = 103,
			TC_MONEY_GE = 104, TC_MODEL_COUNT_GE = 105, TC_CHARA_FOUND = 106, TC_VISITORS_GE = 107,
			TC_TIME_GE = 108;
		// Delay ids: event scripts use the event id, the data scripts these ranges plus their index.
		const int DELAY_INVEST = 1000, DELAY_ITEM = 2000, DELAY_TROPHY = 3000, DELAY_HINT = 4000,
			DELAY_OTHER = 5000;

		/// <summary>
		/// One queued popup. frame_ counts update ticks once it is at the front; it stays hidden
		/// for wait_ ticks and is removed when frame_ reaches wait_ + length_. id_ lets
		/// RemovePopupMessages drop a tagged group.
		/// </summary>
		class PopupMessage
		{
			public int id_, wait_, length_, frame_;
			public string text_;
		}

		/// <summary>
		/// Pending WAIT resumptions; they are written with the game by SerializeScript.
		/// </summary>
		public Vector delayEvents_;
		public string[] eventMsgs_;
		public Vector popupMessages_;
		public Vector popupScriptBuffer_;
		public int scriptArgCharacter_;
		public MapChip scriptArgMapChip_;
		public int scriptArgVisitMoney_;
		public int scriptArgVisitSatisfaction_;
		public static string[] talks_;
		/// <summary>
		/// Indexed by event id; ExecEvent grows it when an id lies beyond its end.
		/// </summary>
		bool[] eventFired_;
		/// <summary>
		/// Scripts with no owner in the data tables, registered by GetDelayId so that DELAY_OTHER +
		/// index finds them again; they are saved so those ids still hold after loading.
		/// </summary>
		Vector otherScripts_;

		public void NewGameScript()
		{
			// Sized to the event table at first; ids past it make ExecEvent grow the array.
			eventFired_ = new bool[eventData_.Length];
			delayEvents_ = new Vector();
			popupMessages_ = new Vector();
			popupScriptBuffer_ = new Vector();
			otherScripts_ = new Vector();
		}

		public bool CheckAlreadyEvent(int eventId)
		{
			// Ids outside the array count as not fired instead of throwing.
			return eventId >= 0 && eventId < eventFired_.Length && eventFired_[eventId];
		}

		public void ExecEvent(int eventId, string args, int[] argi)
		{
			// Grows the array to eventId + 1 and copies the earlier flags, so a larger id can be
			// marked without losing them.
			if (eventId >= eventFired_.Length) {
				bool[] a = new bool[eventId + 1];
				System.Array.Copy(eventFired_, a, eventFired_.Length);
				eventFired_ = a;
			}
			// Marked before the script runs, so a nested SC_EXEC_EVENT or a condition checked
			// during the run already sees it as done.
			eventFired_[eventId] = true;
			// An id with no event data is still marked as fired but runs nothing.
			if (eventId < eventData_.Length && eventData_[eventId] != null) {
				ExecuteScript(eventData_[eventId].script_, true, args, argi, 0);
			}
		}

		public bool CheckTermScript(int[][] script)
		{
			// A missing or empty condition list counts as false, not true.
			if (script == null || script.Length == 0) {
				return false;
			}
			// Every row must hold; the first failing row ends the check with false.
			foreach (int[] c in script) {
				bool ok;
				switch (c[0]) {
				case TC_YEAR_GE: ok = save_.ints[SAVEI_YEAR] >= c[1]; break;
				case TC_MONTH_EQ: ok = save_.ints[SAVEI_MONTH] == c[1]; break;
				// Every bit of c[1] must be set: flags 0110 pass with c[1] = 0100 and fail with
				// c[1] = 1001.
				case TC_FLAG_SET: ok = (save_.ints[SAVEI_FLAG] & c[1]) == c[1]; break;
				case TC_EVENT_DONE: ok = CheckAlreadyEvent(c[1]); break;
				case TC_MONEY_GE: ok = save_.lngs[SAVEL_MONEY] >= c[1]; break;
				case TC_MODEL_COUNT_GE: ok = map_.modelTable_[c[1]].Size() >= c[2]; break;
				case TC_CHARA_FOUND: ok = characters_[c[1]].state_ != Character.STATE_UNFINDED; break;
				case TC_VISITORS_GE: ok = save_.ints[SAVEI_TOTAL_LODGING_CUSTOMERS] >= c[1]; break;
				case TC_TIME_GE: ok = GetTime() >= c[1]; break;
				default: ok = false; break;
				}
				if (!ok) {
					return false;
				}
			}
			return true;
		}

		public SubForm ExecuteScript(int[] command, bool notify, string args, int[] argi)
		{
			// Wraps a single command as a one-row script that starts at row 0.
			return ExecuteScript(new int[][] { command }, notify, args, argi, 0);
		}

		/// <summary>
		/// Runs the script from <c>line</c>. A talk, event or news form stops the run; the form's
		/// delayEvent_ resumes it when the form closes. WAIT stops it through delayEvents_.
		/// Returns the last form pushed, or null.
		/// </summary>
		public SubForm ExecuteScript(int[][] script, bool notify, string args, int[] argi, int line)
		{
			SubForm last = null;
			// Starting at line lets a DelayEvent resume just after the row that paused the run.
			for (int i = line; i < script.Length; i++) {
				int[] c = script[i];
				SubForm f = null;
				bool stop = false;
				switch (c[0]) {
				case SC_TALK: f = SubForm.MakeTalkForm(c[1], args); stop = true; break;
				case SC_EVENTMSG: f = SubForm.MakeEvent(eventMsgs_[c[1]], args); stop = true; break;
				case SC_NEWS: f = SubForm.MakeNews(c[1], args); stop = true; break;
				case SC_MONEY: {
					// -1 takes the amount from argi[0]; e.g. c = {3, -1} with argi {5000} adds
					// 5000.
					int v = c[1] == -1 ? argi[0] : c[1];
					AddMoney(v);
					// A zero amount shows no popup; the sign picks the received or paid text, and
					// the absolute value is what is displayed.
					if (v != 0) {
						AddPopupMessage(POPUP_ASSIST, MyFormBase.LT(v > 0 ? "<co=000080><0></co>を入手しました" : "<co=000080><0></co>を支払いました", MyFormBase.YEN("円", System.Math.Abs((long)v))));
					}
					break;
				}
				// This command only ORs bits in, with -1 again taking the value from argi[0].
				case SC_FLAG: save_.ints[SAVEI_FLAG] |= c[1] == -1 ? argi[0] : c[1]; break;
				case SC_WAIT:
					// Stores the delay id, the next row, c[1] as the wait, c[2] or -1 as the hour,
					// and the current ride chara value, then returns, so later rows run only when
					// the delay is resumed.
					delayEvents_.AddElement(new DelayEvent(GetDelayId(script), i + 1, c[1], c.Length > 2 ? c[2] : -1, save_.ints[SAVEI_RIDE_TALK_CHARA], args, argi));
					return last;
				case SC_ITEM:
					// Stock is added whether or not notify is set; only the popup depends on it.
					stock_[c[1]] += c[2];
					if (notify) {
						AddPopupMessage(POPUP_ASSIST, MyFormBase.LT("『<co=000080><0></co>』を<1>個入手しました", itemData_[c[1]].name_ + "\t" + c[2]));
					}
					break;
				case SC_CHIPMODEL:
					// The model count grows on every call, but FindChip gives a new-build form
					// only on the first discovery.
					haveChipModels_[c[1]] += c[2];
					f = FindChip(c[1], notify);
					break;
				case SC_FIND_CHARA: {
					Character ch = characters_[c[1]];
					if (ch.state_ == Character.STATE_UNFINDED) {
						ch.state_ = Character.STATE_FINDED;
						ch.new_ = true;
						if (notify) {
							f = new SubForm(SubForm.TYPE_NEW_CUSTOMER);
							f.list1_ = new int[] { c[1] };
						}
					}
					break;
				}
				case SC_FIND_CHIP: f = FindChip(c[1], notify); break;
				case SC_FIND_ITEM: {
					ItemData d = itemData_[c[1]];
					if (d.state_ == ItemData.STATE_UNFINDED) {
						d.state_ = ItemData.STATE_FINDED;
						d.new_ = true;
						if (notify) {
							AddPopupMessage(POPUP_ASSIST, MyFormBase.LT("新商品『<co=000080><0></co>』が見つかりました", d.name_));
						}
					}
					break;
				}
				case SC_FIND_INVEST:
				case SC_INVEST_AGAIN: {
					InvestData d = investData_[c[1]];
					// SC_INVEST_AGAIN resets the plan to found and new even when it was found
					// before; SC_FIND_INVEST acts only on a plan that is still unfound.
					if (c[0] == SC_INVEST_AGAIN || d.state_ == InvestData.STATE_UNFINDED) {
						d.state_ = InvestData.STATE_FINDED;
						d.new_ = true;
						if (notify) {
							AddPopupMessage(POPUP_ASSIST, MyFormBase.LT("投資計画『<co=008000><0></co>』に出資できます", d.name_));
						}
					}
					break;
				}
				case SC_GAME_WAIT: frmGame_.AddCommandWait(c[1]); break;
				case SC_GAME_EVENT: frmGame_.AddCommandEvent(c[1]); break;
				// Any non-zero argument is passed on as 1.
				case SC_GAME_SCENE: frmGame_.AddCommandScene(c[1] != 0 ? 1 : 0); break;
				case SC_PURCHASE_LOT: frmGame_.PurchaseLot(c[1], c[2]); break;
				case SC_JINGLE: PlayJingle(c[1]); break;
				case SC_RIDE_CHARA: save_.ints[SAVEI_RIDE_TALK_CHARA] = c[1]; break;
				// Runs the other event's script inside this run with the same args; f stays null,
				// so a form pushed there does not stop this loop.
				case SC_EXEC_EVENT: ExecEvent(c[1], args, argi); break;
				case SC_BOOM: save_.ints[SAVEI_LODGING_BOOM] = c[1]; break;
				case SC_ENTRY_GUIDEBOOK: {
					// Unlike the other find commands, this one sets the state and calls Entry on
					// every run, found before or not.
					GuideBookData d = guideBookData_[c[1]];
					d.state_ = GuideBookData.STATE_FINDED;
					d.new_ = true;
					d.Entry();
					break;
				}
				}
				// Every form is pushed; only talk, event and news forms stop the run, and only
				// when rows remain after them.
				if (f != null) {
					FormManager.GetInstance().Push(f);
					last = f;
					if (stop && i + 1 < script.Length) {
						// The form carries the resume point: the next row, zero wait, hour -1, and
						// the same args. On the last row nothing is stored and the loop simply
						// ends.
						f.delayEvent_ = new DelayEvent(GetDelayId(script), i + 1, 0, -1, save_.ints[SAVEI_RIDE_TALK_CHARA], args, argi);
						return f;
					}
				}
			}
			return last;
		}

		SubForm FindChip(int id, bool notify)
		{
			// State changes even when notify is off; a form comes back only on the first discovery
			// with notify on, otherwise null.
			ChipModel m = chipModels_[id];
			if (m.state_ != ChipModel.STATE_UNFINDED) {
				return null;
			}
			m.state_ = ChipModel.STATE_FINDED;
			m.new_ = true;
			if (!notify) {
				return null;
			}
			SubForm f = new SubForm(SubForm.TYPE_NEW_BUILD);
			f.chipModel_ = m;
			return f;
		}

		public int GetDelayId(int[][] script)
		{
			// Owners are matched by array reference, not content, and in a fixed order: an event
			// gives its own id, and the data tables give a base plus their index.
			foreach (EventData e in eventData_) {
				if (e != null && e.script_ == script) return e.id_;
			}
			for (int i = 0; i < investData_.Length; i++) {
				if (investData_[i].finishScript_ == script) return DELAY_INVEST + i;
			}
			for (int i = 0; i < itemData_.Length; i++) {
				if (itemData_[i] != null && itemData_[i].purchaseScript_ == script) return DELAY_ITEM + i;
			}
			for (int i = 0; i < guideBookData_.Length; i++) {
				if (guideBookData_[i].trophyScript_ == script) return DELAY_TROPHY + i;
				if (guideBookData_[i].hintScript_ == script) return DELAY_HINT + i;
			}
			// An unknown script is appended once and keeps its slot; e.g. the first unknown script
			// gets 5000, the next 5001, and the first again gets 5000.
			int n = otherScripts_.IndexOf(script);
			if (n < 0) {
				n = otherScripts_.Size();
				otherScripts_.AddElement(script);
			}
			return DELAY_OTHER + n;
		}

		public int[][] GetDelayScript(int delayId)
		{
			// Ranges are tested from the highest base down, so each id falls in one range; e.g.
			// 4003 is the hint script of guidebook 3, 2005 the purchase script of item 5, and
			// anything below 1000 an event id.
			if (delayId >= DELAY_OTHER) return (int[][])otherScripts_.ElementAt(delayId - DELAY_OTHER);
			if (delayId >= DELAY_HINT) return guideBookData_[delayId - DELAY_HINT].hintScript_;
			if (delayId >= DELAY_TROPHY) return guideBookData_[delayId - DELAY_TROPHY].trophyScript_;
			if (delayId >= DELAY_ITEM) return itemData_[delayId - DELAY_ITEM].purchaseScript_;
			if (delayId >= DELAY_INVEST) return investData_[delayId - DELAY_INVEST].finishScript_;
			return eventData_[delayId].script_;
		}

		// No background script work and no screen effects: nothing queues them.
		public void UpdatePassiveScript() { }
		public void UpdateEffect() { }
		public void DrawEffect(Graphics g, int ofsX, int ofsY) { }

		public void AddPopupMessage(int type, string text)
		{
			// Untagged (-1), shown at once for POPLENGTH ticks.
			AddPopupMessage(type, text, -1, 0, POPLENGTH, 0);
		}

		/// <summary>
		/// A popup of <c>type</c>, tagged <c>id</c>, shown after <c>wait</c> frames for
		/// <c>length</c> frames. Popups show one at a time in order.
		/// </summary>
		public void AddPopupMessage(int type, string text, int id, int wait, int length, int flags)
		{
			// Appended at the end, so it waits behind every popup already queued.
			popupMessages_.AddElement(new PopupMessage { text_ = text, id_ = id, wait_ = wait, length_ = length });
		}

		public void RemovePopupMessages(int id)
		{
			// Walks backwards so a removal does not skip the entry after it.
			for (int i = popupMessages_.Size() - 1; i >= 0; i--) {
				if (((PopupMessage)popupMessages_.ElementAt(i)).id_ == id) {
					popupMessages_.RemoveElementAt(i);
				}
			}
		}

		public void UpdatePopupMessage()
		{
			if (popupMessages_.Size() == 0) {
				return;
			}
			PopupMessage p = (PopupMessage)popupMessages_.FirstElement();
			// Only the front popup ticks; e.g. wait 10 and length 40 remove it on its 50th update,
			// and the next popup then starts its own count.
			if (++p.frame_ >= p.wait_ + p.length_) {
				popupMessages_.RemoveElementAt(0);
			}
		}

		public void DrawPopupMessage(Graphics g, int bottom)
		{
			DrawPopupMessage(g, bottom, false);
		}

		/// <summary>
		/// Draws the current popup above <c>bottom</c>: its box, or with <c>second</c> its text.
		/// </summary>
		public void DrawPopupMessage(Graphics g, int bottom, bool second)
		{
			if (popupMessages_.Size() == 0) {
				return;
			}
			PopupMessage p = (PopupMessage)popupMessages_.FirstElement();
			// Nothing is drawn while the popup is still waiting.
			if (p.frame_ < p.wait_) {
				return;
			}
			// Slides up over the first four shown ticks: (4 - elapsed) * 6, clamped at 0, lowers
			// it by 24 pixels at elapsed 0 and 12 at elapsed 2, and from elapsed 4 on it rests 28
			// pixels above bottom.
			int y = bottom - 28 + AppData.ClampMin(4 - (p.frame_ - p.wait_), 0) * 6;
			// With second set only the text is drawn, 5 pixels below the box top; otherwise only
			// the box and its border.
			if (second) {
				TextLayout.Draw(g, p.text_, 12, y + 5, 216, 18, Graphics.GetColorOfRGB(37, 35, 54), 2);
			} else {
				g.SetColor(Graphics.GetColorOfRGB(255, 250, 235));
				g.FillRect(6, y, 228, 24);
				g.SetColor(Graphics.GetColorOfRGB(120, 90, 60));
				g.DrawRect(6, y, 228, 24);
			}
		}

		public void AddPopupScriptBuffer(int[] command, int type, string text)
		{
			// Stored as an object triple; null text becomes empty so SerializeScript can write it.
			popupScriptBuffer_.AddElement(new object[] { command, new JInteger(type), text ?? "" });
		}

		public void SerializeScript(OutputStream os)
		{
			// The write order must match DeserializeScript: fired flags, extra scripts, delays,
			// then the popup-script buffer.
			StreamUtil.WriteInt(os, eventFired_.Length);
			foreach (bool b in eventFired_) {
				StreamUtil.WriteByte(os, (byte)(b ? 1 : 0));
			}
			// Extra scripts are saved by content, so DELAY_OTHER ids in the delays written next
			// point to the same index after loading.
			StreamUtil.WriteInt(os, otherScripts_.Size());
			for (int i = 0; i < otherScripts_.Size(); i++) {
				int[][] s = (int[][])otherScripts_.ElementAt(i);
				StreamUtil.WriteInt(os, s.Length);
				foreach (int[] c in s) {
					WriteInts(os, c);
				}
			}
			StreamUtil.WriteInt(os, delayEvents_.Size());
			for (int i = 0; i < delayEvents_.Size(); i++) {
				DelayEvent e = (DelayEvent)delayEvents_.ElementAt(i);
				StreamUtil.WriteInt(os, e.delayId_);
				StreamUtil.WriteInt(os, e.line_);
				StreamUtil.WriteInt(os, e.wait_);
				StreamUtil.WriteInt(os, e.hour_);
				StreamUtil.WriteInt(os, e.rideChara_);
				StreamUtil.WriteString(os, e.args_);
				WriteArgi(os, e.argi_);
			}
			StreamUtil.WriteInt(os, popupScriptBuffer_.Size());
			for (int i = 0; i < popupScriptBuffer_.Size(); i++) {
				object[] o = (object[])popupScriptBuffer_.ElementAt(i);
				WriteInts(os, (int[])o[0]);
				StreamUtil.WriteInt(os, ((JInteger)o[1]).IntValue());
				StreamUtil.WriteString(os, (string)o[2]);
			}
		}

		public void DeserializeScript(InputStream @is)
		{
			// Resets all script state first, so anything the stream does not hold starts empty.
			NewGameScript();
			int n = StreamUtil.ReadInt(@is);
			// Keeps the larger of the saved length and the event table size; when the saved array
			// is shorter, the remaining flags stay false.
			if (n > eventFired_.Length) {
				eventFired_ = new bool[n];
			}
			for (int i = 0; i < n; i++) {
				eventFired_[i] = StreamUtil.ReadByte(@is) != 0;
			}
			n = StreamUtil.ReadInt(@is);
			// Restored in saved order, so each DELAY_OTHER + index still names the same script.
			for (int i = 0; i < n; i++) {
				int[][] s = new int[StreamUtil.ReadInt(@is)][];
				for (int j = 0; j < s.Length; j++) {
					s[j] = ReadInts(@is);
				}
				otherScripts_.AddElement(s);
			}
			n = StreamUtil.ReadInt(@is);
			for (int i = 0; i < n; i++) {
				int delayId = StreamUtil.ReadInt(@is), line = StreamUtil.ReadInt(@is), wait = StreamUtil.ReadInt(@is);
				int hour = StreamUtil.ReadInt(@is), ride = StreamUtil.ReadInt(@is);
				string args = StreamUtil.ReadString(@is);
				delayEvents_.AddElement(new DelayEvent(delayId, line, wait, hour, ride, args, ReadArgi(@is)));
			}
			n = StreamUtil.ReadInt(@is);
			for (int i = 0; i < n; i++) {
				int[] command = ReadInts(@is);
				int type = StreamUtil.ReadInt(@is);
				AddPopupScriptBuffer(command, type, StreamUtil.ReadString(@is));
			}
		}

		static void WriteArgi(OutputStream os, int[] argi)
		{
			// A marker byte keeps null apart from an empty array when the value is read back.
			StreamUtil.WriteByte(os, (byte)(argi == null ? 0 : 1));
			if (argi != null) {
				WriteInts(os, argi);
			}
		}

		static int[] ReadArgi(InputStream @is)
		{
			return StreamUtil.ReadByte(@is) == 0 ? null : ReadInts(@is);
		}
	}
}
