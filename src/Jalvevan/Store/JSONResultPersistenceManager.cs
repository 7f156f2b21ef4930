/*
 * Every call locks the shared connection object, so threads using that connection do not
 * interleave their statements.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using Jalvevan.Store.DataModel;

namespace Jalvevan.Store
{
	/// <summary>
	/// Keeps results until they are uploaded, oldest first.
	/// </summary>
	public class JSONResultPersistenceManager
	{
		private SQLiteConnection connection;

		public JSONResultPersistenceManager(SQLiteConnection connection)
		{
			this.connection = connection;
		}

		public void Save(JSONResult result)
		{
			lock (connection)
			{
				connection.Insert(result);
			}
		}

		public List<JSONResult> LoadResults(int max)
		{
			lock (connection)
			{
				// Ordering by the auto-increment Id gives insertion order. With five rows and max
				// 3, it returns Ids 1 to 3 if none were deleted.
				return connection.Table<JSONResult>().OrderBy(r => r.Id).Take(max).ToList();
			}
		}

		public void UpdateResult(JSONResult result)
		{
			lock (connection)
			{
				connection.Update(result);
			}
		}

		public void RemoveResult(JSONResult result)
		{
			lock (connection)
			{
				connection.Delete(result);
			}
		}
	}
}
