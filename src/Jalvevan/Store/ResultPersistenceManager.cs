using System.Collections.Generic;
using System.Linq;
using Prime31.MessageKit;
using SQLite;
using Jalvevan.Store.DataModel;

namespace Jalvevan.Store
{
	/// <summary>
	/// Keeps finished results. The connection is locked for each call, as results are saved from
	/// the suite's thread; the events are raised on the caller's thread.
	/// </summary>
	public class ResultPersistenceManager
	{
		public delegate void Saved(JalvevanResult result);
		public delegate void Removed(JalvevanResult result, bool allResults);

		public event Saved OnSaved = delegate {};
		public event Removed OnRemoved = delegate {};

		private SQLiteConnection connection;

		public ResultPersistenceManager(SQLiteConnection connection)
		{
			this.connection = connection;
			MessageKit<JalvevanResult>.addObserver(DeleteEvent.DELETE_RESULT, remove);
		}

		public void Save(JalvevanResult result)
		{
			lock (connection)
			{
				connection.Insert(result);
			}
			OnSaved(result);
		}

		/// <summary>
		/// Newest first.
		/// </summary>
		public List<JalvevanResult> LoadResults(int max)
		{
			lock (connection)
			{
				return connection.Table<JalvevanResult>().OrderByDescending(r => r.Id).Take(max).ToList();
			}
		}

		public JalvevanResult GetResult(int id)
		{
			lock (connection)
			{
				return connection.Find<JalvevanResult>(id);
			}
		}

		private void remove(JalvevanResult result)
		{
			lock (connection)
			{
				connection.Delete(result);
			}
			OnRemoved(result, false);
		}
	}
}
