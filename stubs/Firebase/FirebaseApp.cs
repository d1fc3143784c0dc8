// Stand-in for the Firebase Unity SDK's core (plain, not rebuilt): every dependency is available.
using System.Threading.Tasks;

namespace Firebase
{
	public enum DependencyStatus
	{
		Available
	}

	public class FirebaseApp
	{
		public static Task<DependencyStatus> CheckDependenciesAsync()
		{
			return Task.FromResult(DependencyStatus.Available);
		}
	}
}
