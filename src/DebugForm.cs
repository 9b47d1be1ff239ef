using main;
namespace form
{
	/// <summary>The debug form (Config.DEBUG only, which is off): it closes at once.</summary>
	public class DebugForm : MyFormBase
	{
		public DebugForm() : base(AppData.FORMID_SUB) { }

		public override bool Update()
		{
			return Pop();
		}
	}
}
