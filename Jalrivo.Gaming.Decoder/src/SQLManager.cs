/*
 * Keeps a per-demo cache of scan results in a local SQLite file, so a demo identified by its MD5
 * hash can be stored once and later reloaded without rescanning. The constructor opens or creates
 * the file and its four tables (Demo, Player, Popup, ServerCommand); Demo2DB then writes a scanned
 * demo's rows, and DB2Demo reads them back into an IDemo. Every row carries the demo's hash in its
 * demoID column, which is how reads, existence checks and deletes find one demo's data. All SQL is
 * built as text with values quoted through FixString, and the static IsDBAvailable flag gates most
 * public operations.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;

namespace Jalrivo.Gaming.Decoder {
	/// <summary>
	/// Owns one open connection for its lifetime; Dispose closes it.
	/// </summary>
	public class SQLManager : IDisposable {
		private SQLiteConnection _conn = null;
		/// <summary>
		/// Relative path, so the "database" folder is resolved against the process's current
		/// working directory.
		/// </summary>
		private FileInfo _dbpath = new FileInfo(Path.Combine("database", "demoDatabase.db3"));

		/// <summary>
		/// Static, so the flag is shared by every SQLManager instance; it is set by the constructor
		/// and by the enable and disable methods.
		/// </summary>
		public static bool IsDBAvailable {
			get;
			set;
		}

		/// <summary>
		/// Static flag that is true only while Demo2DB is writing a demo, and is cleared again in
		/// its finally block.
		/// </summary>
		public static bool IsInserting {
			get;
			set;
		}
		
		/// <summary>
		/// Optional callback for log output; when it is null, WriteLine prints to the console
		/// instead.
		/// </summary>
		private PrintMessageHandler PrintFunction {
			get;
			set;
		}

		/// <summary>
		/// Init the database file
		/// </summary>
		public SQLManager(PrintMessageHandler printFunction) {
			PrintFunction = printFunction;

			IsInserting = false;

			// Try create a DBFile
			if (!_dbpath.Directory.Exists){
				_dbpath.Directory.Create();
			}

			// Refresh re-reads the file state so that Exists is current before deciding whether to
			// create an empty database file.
			_dbpath.Refresh();
			if (!_dbpath.Exists){
				SQLiteConnection.CreateFile(_dbpath.FullName);
			}

			_conn = new SQLiteConnection("Data Source=" + _dbpath.FullName);

			try {
				_conn.Open();
			} catch (SQLiteException ex) {
				WriteLine(ex.Message, true);
			}

			// A failed Open is only logged above, so the connection state is checked here; on
			// failure the constructor leaves the database disabled and returns before any tables
			// are created.
			if (_conn.State != System.Data.ConnectionState.Open){
				WriteLine("Could not open the database, running without DB support", true);
				IsDBAvailable = false;
				return;
			}

			IsDBAvailable = true;

			// Create tables if they don't exist
			CreateDatabase();
		}

		/// <summary>
		/// Stores a demo in the database
		/// </summary>
		/// <param name="demo">Demo object to store</param>
		public void Demo2DB(IDemo demo) {
			// Only demos that have finished scanning are stored, so a partly scanned demo can
			// never become a cache entry.
			if (demo == null || !demo.IsState(DemoState.Scanned)){
				return;
			}

			// A hash already present in the Demo table is skipped, so storing the same demo twice
			// leaves a single copy.
			if (!DemoExist(demo) && IsDBAvailable){
				IsInserting = true;
				try {
					InsertDemo(demo);
					InsertPlayers(demo);
					InsertPopupEvents(demo);
					InsertServerCommands(demo);
				} catch (SQLiteException ex) {
					// On a SQLite error the rows written so far for this hash are removed, so the
					// cache does not keep half of a demo.
					WriteLine("Could not store " + demo.DemoName + ": " + ex.Message, true);
					DeleteFromCache(demo);
				} finally {
					IsInserting = false;
				}
			}
		}

		#region inserts
		private void InsertDemo(IDemo demo) {

			var s = new System.Text.StringBuilder();

			s.Append("INSERT INTO Demo ");
			s.Append("(name, demoID, clientNumber, frameCount) ");
			s.Append("VALUES ( '"
				+ FixString(demo.DemoName) + "', '"
				+ FixString(demo.MD5Hash) + "', '"
				+ demo.ClientNumber + "', '"
				+ demo.FrameCount + "');"
				+ Environment.NewLine);
			// Runs as its own statement outside any transaction, unlike the popup and server
			// command inserts.
			ExecuteNonQuery(s.ToString());
			s = null;
		}

		private void InsertPlayers(IDemo demo) {

			if (demo.Players == null) {
				return;
			}

			System.Text.StringBuilder s = null;
			// Each player is written by a separate INSERT. The column list must match the Player
			// table's column order, because ReadPlayers later reads the row by position.
			foreach (var player in demo.Players.Values) {

				s = new System.Text.StringBuilder();

				s.Append("INSERT INTO Player ");
				s.Append("(demoID, cleanName, clientNumber, damageGiven, damageTaken, deaths, efficiency, gibs, infoString, kills, name, score, selfkills, teamDamage, teamkills ) ");
				s.Append("VALUES ( '"
						  + FixString(demo.MD5Hash) + "', '"
						  + FixString(player.CleanName) + "', '"
						  + player.ClientNum + "', '"
						  + player.DamageGiven + "', '"
						  + player.DamageTaken + "', '"
						  + player.Deaths + "', '"
						  + player.Efficiency + "', '"
						  + player.Gibs + "', '"
						  + FixString(player.InfoString) + "', '"
						  + player.Kills + "', '"
						  + FixString(player.Name) + "', '"
						  + player.Score + "', '"
						  + player.SelfKills + "', '"
						  + player.TeamDamage + "', '"
						  + player.TeamKills
						  + "');"
						  + Environment.NewLine);

				ExecuteNonQuery(s.ToString());
				s = null;

			}
		}

		private void InsertPopupEvents(IDemo demo) {

			if (demo.FragMessages == null) {
				return;
			}

			// Statements are grouped into batch strings. Because the check runs before each append
			// and uses "greater than", a batch is flushed only once Counter reaches 51, so each
			// full batch holds 51 INSERT statements. For example, 120 popups give batches of 51,
			// 51 and 18.
			int MAX = 50;
			int Counter = 0;
			var s = new System.Text.StringBuilder();
			List<string> queries = new List<string>();
			foreach (var popup in demo.FragMessages) {

				if (Counter > MAX) {
					queries.Add(s.ToString());
					s = null;
					s = new System.Text.StringBuilder();
					Counter = 0;
				}

				s.Append("INSERT INTO Popup ");
				s.Append("(demoID, attackerID, attackerName, cleanPopup, popup, targetID, targetName, time, timeString, weapon ) ");
				s.Append("VALUES ( '"
						  + FixString(demo.MD5Hash) + "', '"
						  + popup.AttackerID + "', '"
						  + FixString(popup.AttackerName) + "', '"
						  + FixString(popup.CleanPopup) + "', '"
						  + FixString(popup.Popup) + "', '"
						  + popup.TargetID + "', '"
						  + FixString(popup.TargetName) + "', '"
						  + popup.Time + "', '"
						  + FixString(popup.TimeString) + "', '"
						  + popup.Weapon + "');"
						  + Environment.NewLine);

				Counter++;

			}

			// Adds the final partial batch. When there are no popups, queries stays empty and
			// FastInsert commits an empty transaction.
			if (Counter > 0) {
				queries.Add(s.ToString());
			}
			// All batches are written inside one transaction, which is much faster in SQLite than
			// committing each row separately.
			FastInsert(queries);
			s = null;
			queries = null;

		}

		private void InsertServerCommands(IDemo demo) {

			if (demo.ChatList == null) {
				return;
			}

			// Uses the same 51-statement batching as InsertPopupEvents.
			int MAX = 50;
			int Counter = 0;
			var s = new System.Text.StringBuilder();
			List<string> queries = new List<string>();
			// The dictionary key is not stored; the command's own Number is saved instead, and
			// ReadServerCommands later uses it to rebuild the key.
			foreach (var command in demo.ChatList.Values) {

				if (Counter > MAX) {
					queries.Add(s.ToString());
					s = null;
					s = new System.Text.StringBuilder();
					Counter = 0;
				}

				s.Append("INSERT INTO ServerCommand ");
				s.Append("(demoID, fullCommand, number, message, name, gameState, timeString) ");
				s.Append("VALUES ( '"
						  + FixString(demo.MD5Hash) + "', '"
						  + FixString(command.FullCommand) + "', '"
						  + command.Number + "', '"
						  + FixString(command.Message) + "', '"
						  + FixString(command.Name) + "', '"
						  + (int)command.GameState + "', '"
						  + FixString(command.TimeString)
						  + "');"
						  + Environment.NewLine);
				Counter++;
			}

			if (Counter > 0) {
				queries.Add(s.ToString());
			}
			FastInsert(queries);
			s = null;
			queries = null;
		}

		#endregion inserts

		#region reads
		/// <summary>
		/// reads a demo from the database
		/// </summary>
		/// <param name="demo">demo to fill with the stored data</param>
		public void DB2Demo(IDemo demo) {

			// Reads are gated only on availability. A hash with no stored rows still replaces
			// FragMessages and ChatList with empty collections.
			if (demo == null || !IsDBAvailable) {
				return;
			}

			Stopwatch st = new Stopwatch();
			st.Start();

			ReadDemo(demo);
			ReadPlayers(demo);
			ReadPopupevents(demo);
			ReadServerCommands(demo);

			st.Stop();
			// For a demo loaded from the cache, ScanTime holds the time taken to read from the
			// database, not the time of a real scan.
			demo.ScanTime = st.Elapsed;
			st = null;
		}

		private void ReadDemo(IDemo demo) {
			string query = "SELECT * FROM Demo where `demoID` = '" + FixString(demo.MD5Hash) + "'";

			using (var reader = ExecuteReader(query)) {
				if (reader.HasRows) {
					reader.Read();
					// SELECT * returns columns in CREATE TABLE order: id 0, name 1, demoID 2,
					// clientNumber 3, frameCount 4. Reordering the table columns would break these
					// indexes.
					demo.ClientNumber = reader.GetInt32(3);
					demo.FrameCount = reader.GetInt32(4);
				}
				reader.Close();
			}
		}

		/// <summary>
		/// Unlike the other read methods, this one merges into the existing Players dictionary
		/// rather than replacing it.
		/// </summary>
		private void ReadPlayers(IDemo demo) {
			string query = "SELECT * FROM Player where `demoID` = '" + FixString(demo.MD5Hash) + "'";

			using (var reader = ExecuteReader(query)) {

				if (reader.HasRows) {

					while (reader.Read()) {

						// Indexes follow the Player table order: 3 is clientNumber and 9 is
						// infoString. The name, 11, and cleanName, 2, columns are never read back.
						var player = new Player(reader.GetString(9), reader.GetInt32(3), demo.DemoType);

						player.DamageGiven = reader.GetInt32(4);
						player.DamageTaken = reader.GetInt32(5);
						player.Deaths = reader.GetInt32(6);
						player.Efficiency = reader.GetInt32(7);
						player.Gibs = reader.GetInt32(8);
						player.Kills = reader.GetInt32(10);
						player.Score = reader.GetInt32(12);
						player.SelfKills = reader.GetInt32(13);
						player.TeamDamage = reader.GetInt32(14);
						player.TeamKills = reader.GetInt32(15);

						// A player already known for this client number keeps its object; it is
						// updated from the stored info string and the statistics are copied onto
						// it. Otherwise the new player is added.
						if (demo.Players.ContainsKey(player.ClientNum)) {
							(demo.Players[player.ClientNum] as Player).Update(player.InfoString);
							demo.Players[player.ClientNum].DamageGiven = player.DamageGiven;
							demo.Players[player.ClientNum].DamageTaken = player.DamageTaken;
							demo.Players[player.ClientNum].Deaths = player.Deaths;
							demo.Players[player.ClientNum].Efficiency = player.Efficiency;
							demo.Players[player.ClientNum].Gibs = player.Gibs;
							demo.Players[player.ClientNum].Kills = player.Kills;
							demo.Players[player.ClientNum].Score = player.Score;
							demo.Players[player.ClientNum].SelfKills = player.SelfKills;
							demo.Players[player.ClientNum].TeamDamage = player.TeamDamage;
							demo.Players[player.ClientNum].TeamKills = player.TeamKills;
						} else {
							demo.Players.Add(player.ClientNum, player);
						}
						player = null;
					}

				}

				reader.Close();
			}
		}

		private void ReadPopupevents(IDemo demo) {
			// Replaces any existing list, so after a read only the stored popups are left.
			demo.FragMessages = new List<IPopupEvent>();

			string query = "SELECT * FROM Popup where `demoID` = '" + FixString(demo.MD5Hash) + "'";

			using (var reader = ExecuteReader(query)) {
				if (reader.HasRows) {

					while (reader.Read()) {

						var popup = new PopupEvent();
						// Popup column indexes start at 2, because id and demoID take positions 0
						// and 1.
						popup.AttackerID = reader.GetInt32(2);
						popup.AttackerName = reader.GetString(3);
						popup.CleanPopup = reader.GetString(4);
						popup.Popup = reader.GetString(5);
						popup.TargetID = reader.GetInt32(6);
						popup.TargetName = reader.GetString(7);
						popup.Time = reader.GetInt32(8);
						popup.TimeString = reader.GetString(9);
						popup.Weapon = reader.GetInt32(10);
						demo.FragMessages.Add(popup);
						popup = null;

					}

				}

				reader.Close();
			}
		}

		private void ReadServerCommands(IDemo demo) {

			// Replaces any existing dictionary. Dictionary.Add throws if two stored rows share the
			// same number.
			demo.ChatList = new Dictionary<int, IServerCommand>();

			string query = "SELECT * FROM ServerCommand where `demoID` = '" + FixString(demo.MD5Hash) + "'";

			using (var reader = ExecuteReader(query)) {

				if (reader.HasRows) {

					while (reader.Read()) {

						// Index 2 is fullCommand and index 7 is number, which is the last column
						// of the ServerCommand table.
						var servercommand = new ServerCommand(reader.GetString(2), reader.GetInt32(7));
						servercommand.Message = reader.GetString(3);
						servercommand.Name = reader.GetString(4);
						servercommand.TimeString = reader.GetString(6);
						servercommand.GameState = (GameStateType)reader.GetInt32(5);



						demo.ChatList.Add(servercommand.Number, servercommand);

						servercommand = null;
					}
				}

				reader.Close();
			}
		}
		#endregion reads

		#region cacheutilities
		/// <summary>
		///	Check if a demo is data is stored in the database based on the md5 hash
		/// </summary>
		/// <param name="demo"></param>
		/// <returns></returns>
		public bool DemoExist(IDemo demo) {
			// A missing hash or a disabled database both count as "not stored".
			if (string.IsNullOrEmpty(demo.MD5Hash) || !IsDBAvailable) {
				return false;
			}

			string query = "SELECT id FROM Demo " +
						   "WHERE demoID='" + FixString(demo.MD5Hash) + "'";

			bool rval = false;


			using (var reader = ExecuteReader(query)) {
				rval = reader.HasRows;
				reader.Close();
			}

			return rval;
		}

		/// <summary>
		/// Deletes a demo from the cache
		/// </summary>
		/// <param name="demo"></param>
		public void DeleteFromCache(IDemo demo) {
			// Deletion starts only when a Demo row exists for the hash; the child tables are then
			// cleared by the same hash.
			if (!DemoExist(demo) || !IsDBAvailable) {
				return;
			}

			// Each DELETE runs and commits on its own, so an exception partway through leaves the
			// later tables untouched.
			ExecuteNonQuery("DELETE FROM Demo WHERE demoID = '" + FixString(demo.MD5Hash) + "'");
			ExecuteNonQuery("DELETE FROM Popup WHERE demoID = '" + FixString(demo.MD5Hash) + "'");
			ExecuteNonQuery("DELETE FROM Player WHERE demoID = '" + FixString(demo.MD5Hash) + "'");
			ExecuteNonQuery("DELETE FROM ServerCommand WHERE demoID = '" + FixString(demo.MD5Hash) + "'");
		}
		#endregion cacheutilities

		#region dbutilities

		/// <summary>
		/// Clears the demo database and creates a blank one.
		/// </summary>
		public void ResetDatabase() {
			// Drops the tables before recreating them, so every cached demo is lost.
			DropDatabase();
			CreateDatabase();
		}

		/// <summary>
		/// Clears the demo database.
		/// </summary>
		private void DropDatabase() {
			ExecuteNonQuery("DROP TABLE Demo;");
			ExecuteNonQuery("DROP TABLE Popup;");
			ExecuteNonQuery("DROP TABLE Player;");
			ExecuteNonQuery("DROP TABLE ServerCommand;");
		}

		/// <summary>
		/// Creates tables that doesn't already exists in the demo database
		/// </summary>
		private void CreateDatabase() {
			// Each table is created only if it is missing, so opening an existing database keeps
			// its data.
			if (!TableExist("Demo")) {
				CreateDemoTable();
			}

			if (!TableExist("Player")) {
				CreatePlayerTable();
			}

			if (!TableExist("Popup")) {
				CreatePopupTable();
			}

			if (!TableExist("ServerCommand")) {
				CreateServerCommandTable();
			}
		}

		private void CreateDemoTable() {
			// The column order here is the positional layout that the read methods depend on.
			string query = "CREATE TABLE Demo (" +
							"id integer PRIMARY KEY AUTOINCREMENT," +
							"name varchar NOT NULL," +
							"demoID varchar NOT NULL," +
							"clientNumber integer NOT NULL," +
							"frameCount integer)";
			ExecuteNonQuery(query);
		}

		private void CreatePopupTable() {
			string query = "CREATE TABLE Popup (" +
							"id integer PRIMARY KEY AUTOINCREMENT," +
							"demoID integer NOT NULL," +
							"attackerID integer NOT NULL," +
							"attackerName varchar NOT NULL," +
							"cleanPopup varchar NOT NULL," +
							"popup varchar NOT NULL," +
							"targetID integer NOT NULL," +
							"targetName varchar NOT NULL," +
							"time integer NOT NULL," +
							"timeString varchar NOT NULL," +
							"weapon integer NOT NULL)";
			ExecuteNonQuery(query);
		}

		private void CreatePlayerTable() {
			string query = "CREATE TABLE Player (" +
							"id integer PRIMARY KEY AUTOINCREMENT," +
							"demoID integer NOT NULL," +
							"cleanName varchar NOT NULL," +
							"clientNumber integer NOT NULL," +
							"damageGiven integer NOT NULL," +
							"damageTaken integer NOT NULL," +
							"deaths integer NOT NULL," +
							"efficiency integer NOT NULL," +
							"gibs integer NOT NULL," +
							"infoString varchar NOT NULL," +
							"kills integer NOT NULL," +
							"name varchar NOT NULL," +
							"score integer NOT NULL," +
							"selfkills integer NOT NULL," +
							"teamDamage integer NOT NULL," +
							"teamkills integer NOT NULL)";
			ExecuteNonQuery(query);
		}

		private void CreateServerCommandTable() {
			string query = "CREATE TABLE ServerCommand (" +
							"id integer PRIMARY KEY AUTOINCREMENT," +
							"demoID integer NOT NULL," +
							"fullCommand varchar NOT NULL," +
							"message varchar NOT NULL," +
							"name varchar NOT NULL," +
							"gameState integer NOT NULL," +
							"timeString varchar NOT NULL," +
							"number integer NOT NULL)";
			ExecuteNonQuery(query);
		}

		/// <summary>
		/// Check if a table exist
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		private bool TableExist(string tableName) {
			// sqlite_master lists every schema object, and any object whose name matches makes
			// this return true.
			string query = "SELECT name FROM sqlite_master " +
						   "WHERE name='" + FixString(tableName) + "'";

			bool rval = false;


			using (var reader = ExecuteReader(query)) {
				rval = reader.HasRows;
				reader.Close();
			}

			return rval;
		}

		/// <summary>
		/// Make sure a string doesn't break the queries
		/// Some of the strings contain single quotes which would make
		/// the statements break.
		/// </summary>
		/// <param name="str">The string to fix</param>
		/// <returns>The fixed string</returns>
		private string FixString(string str) {
			// Doubling single quotes keeps values inside their SQL string literals. Null becomes
			// an empty string, which also satisfies the NOT NULL columns.
			if (str == null) {
				return string.Empty;
			}
			return str.Replace("'", "''");
		}

		#endregion dbutilities

		#region querys
		/// <summary>
		/// Execute a non query based query string on the database
		/// </summary>
		/// <param name="query"></param>
		public int ExecuteNonQuery(string query) {
			int rval = -1;

			using (var com = new SQLiteCommand(_conn)) {
				com.CommandText = query;
				rval = com.ExecuteNonQuery();
			}

			return rval;
		}

		/// <summary>
		/// Fast inserts a list of commands into the database
		/// </summary>
		/// <param name="queries"></param>
		public void FastInsert(List<string> queries) {

			// Each batch string contains many INSERT statements, and one ExecuteNonQuery runs them
			// all. If an exception escapes before Commit, disposing the transaction rolls back
			// every batch.
			using (var transaction = _conn.BeginTransaction()) {
				using (var command = _conn.CreateCommand()) {

					foreach (var querie in queries) {
						command.CommandText = querie;
						command.ExecuteNonQuery();
					}
				}

				transaction.Commit();
			}
		}

		/// <summary>
		/// Used to execute queries on the database
		/// </summary>
		/// <param name="query">sql query to use</param>
		/// <returns>The retrived data from the query or null if the query failed</returns>
		public SQLiteDataReader ExecuteReader(string query) {
			// Exceptions are swallowed, so callers receive null instead of an exception when the
			// query fails. The caller is responsible for closing the returned reader.
			SQLiteDataReader retdata = null;
			try {
				using (var com = new SQLiteCommand(_conn)) {
					com.CommandText = query;
					retdata = com.ExecuteReader();
				}
			} catch {

			}

			return retdata;

		}

		#endregion querys

		public void EnableDatabaseBackend() {

			// Re-enabling succeeds only while the connection is still open; otherwise the database
			// stays disabled.
			if (_conn.State == System.Data.ConnectionState.Open) {
				IsDBAvailable = true;
			} else {
				IsDBAvailable = false;
			}
		}

		/// <summary>
		/// Turns off caching for every instance without closing the connection, so it can be
		/// enabled again later.
		/// </summary>
		public void DisableDatabaseBackend() {
			IsDBAvailable = false;
		}

		private void WriteLine(string message, bool error) {
			if (PrintFunction == null) {
				// The console format adds an error marker, while the callback gets the error flag
				// as a separate argument.
				Console.WriteLine(string.Format("SQLManager {0}: {1}", error ? "-> ERROR" : string.Empty, message));
				return;
			}
			PrintFunction(string.Format("SQLManager: {0}", message), error);
		}

		public void Dispose() {

			// Closing and nulling the connection makes Dispose safe to call more than once.
			if (_conn != null) {
				_conn.Close();
				_conn.Dispose();
				_conn = null;
			}

			_dbpath = null;
			PrintFunction = null;
		}

		/// <summary>
		/// Counts rows by stepping through the full result set of the Demo table, one row for each
		/// cached demo.
		/// </summary>
		public int GetDemoCount() {
			string query = "SELECT * FROM Demo";

			int rval = 0;

			using (var reader = ExecuteReader(query)) {
				if (reader.HasRows) {
					while (reader.Read()) {
						rval++;
					}
				} else {
					rval = 0;
				}
				reader.Close();
			}

			return rval;

		}
	}
}
