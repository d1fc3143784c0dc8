// Stand-in for UnityEngine.UI's GridLayoutGroup (plain layout settings, no layout done).
namespace UnityEngine.UI
{
	public class GridLayoutGroup : Behaviour
	{
		public enum Constraint
		{
			Flexible,
			FixedColumnCount,
			FixedRowCount
		}

		public Constraint constraint;

		public int constraintCount = 2;
	}
}
