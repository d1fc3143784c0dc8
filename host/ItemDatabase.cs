// Builds the item database (the bytes of starFD.db that GameDatas.dbFile holds) from the bundled SQL
// text Resources/starFD.sql, with sqlite-net-pcl.
using System;
using System.IO;

public static class ItemDatabase
{
	/// <summary>
	/// Runs each ';'-separated statement of sql into a new temporary SQLite file and returns the
	/// file's bytes. The statements hold no ';' inside their text values.
	/// </summary>
	public static byte[] Build(string sql)
	{
		string path = Path.Combine(Path.GetTempPath(), "starFD-" + Guid.NewGuid().ToString("N") + ".db");
		try
		{
			using (SQLite.SQLiteConnection db = new SQLite.SQLiteConnection(path))
			{
				foreach (string statement in sql.Split(';'))
				{
					if (statement.Trim().Length > 0)
					{
						db.Execute(statement);
					}
				}
			}
			return File.ReadAllBytes(path);
		}
		finally
		{
			File.Delete(path);
		}
	}
}
