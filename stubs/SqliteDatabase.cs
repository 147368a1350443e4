// Stand-in for the SQLite wrapper the game used in Unity (SqliteDatabase, DataTable, DataRow, in the
// global namespace), handing on to Microsoft.Data.Sqlite. The file is opened from
// Application.streamingAssetsPath; INTEGER comes back as a boxed int, TEXT as a string.
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class SqliteDatabase
{
	private readonly string path;

	public SqliteDatabase(string fileName)
	{
		path = Path.Combine(Application.streamingAssetsPath, fileName);
	}

	public DataTable ExecuteQuery(string query)
	{
		var table = new DataTable();
		using (var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Mode = SqliteOpenMode.ReadOnly }.ToString()))
		{
			connection.Open();
			using (var command = connection.CreateCommand())
			{
				command.CommandText = query;
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						var row = new DataRow();
						for (int i = 0; i < reader.FieldCount; i++)
						{
							object value = reader.IsDBNull(i) ? null : reader.GetValue(i);
							row[reader.GetName(i)] = value is long l ? (object)(int)l : value;
						}
						table.Rows.Add(row);
					}
				}
			}
		}
		return table;
	}
}

public class DataTable
{
	public List<DataRow> Rows = new List<DataRow>();
}

public class DataRow
{
	private readonly Dictionary<string, object> values = new Dictionary<string, object>();

	public object this[string column]
	{
		get { return values[column]; }
		set { values[column] = value; }
	}
}
