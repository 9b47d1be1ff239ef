// Stand-in for the framework's FastVector (an unsynchronised Vector).
namespace kairo.unity.util
{
	public class FastVector : java.util.Vector
	{
	}
}
