// Stand-in for the framework's form result codes.
namespace kairo.unity.form
{
	public interface FormIS
	{
		public const int RESULT_OK = 1;
	}
}
