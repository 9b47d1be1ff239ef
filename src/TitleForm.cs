using main;

namespace form
{
	public class TitleForm : MyFormBase
	{
		public TitleForm() : base(AppData.FORMID_TITLE) { }
	}
}
