// Stand-in for the host EMG program's database server (Base.DB and its records). It keeps every
// record in one file, named by the environment variable CYDETEC_DB (see README), and writes the
// whole file again after each change so that the records survive a restart.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace Base
{
	/// <summary>
	/// DB is created once, on the first call to Get, either by deserializing the whole object graph
	/// from the file or as an empty database holding a root project with key 0 and two default
	/// users. Commit gives a record with a negative Key the next number from one counter that all
	/// tables share. It then uses reflection to put the record into each table whose element type
	/// the record is an instance of, replacing any entry with the same key, and saves. A record
	/// built from a key runs Load, which looks in the first table whose element type fits and
	/// copies every field of the stored record into itself by reflection. Each read of ConfigObject
	/// deserializes a new copy of the stored bytes.
	/// </summary>
	[Serializable]
	public abstract class DBRecord
	{
		public long Key { get; set; } = -1;
		public string Name { get; set; }
		public DateTime DateCreated { get; set; } = DateTime.Now;
		public DateTime DateModified { get; set; } = DateTime.Now;

		/// <summary>Copies the stored record with this key into this object.</summary>
		protected void Load(long key)
		{
			DBRecord stored = DB.Get().Find(GetType(), key);
			if (stored == null) { Key = key; return; }
			for (Type t = GetType(); t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
					f.SetValue(this, f.GetValue(stored));
			if (stored is DBPropsRecord p) ((DBPropsRecord)this).Props = new Dictionary<string, string>(p.Props);
		}

		/// <summary>Stores this record, under a new key when it has none.</summary>
		public void CommitModifications()
		{
			DateModified = DateTime.Now;
			DB.Get().Commit(this);
		}
	}

	[Serializable]
	public abstract class DBPropsRecord : DBRecord
	{
		public Dictionary<string, string> Props { get; set; } = new Dictionary<string, string>();
	}

	[Serializable]
	public class DBTable<T> : IEnumerable<T> where T : DBRecord
	{
		readonly List<T> mItems = new List<T>();
		public IEnumerator<T> GetEnumerator() { return mItems.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return mItems.GetEnumerator(); }
		public void Add(T item) { DB.Get().Commit(item); }
		public void Delete(T item) { mItems.RemoveAll(x => x.Key == item.Key); DB.Get().Save(); }
		public void CommitModifications(T item) { item.CommitModifications(); }
		public T FindItemByName(string name) { return mItems.Find(x => x.Name == name); }
		public IEnumerable<DBTestRun> FindForProject(DBProjectItem project)
		{
			foreach (T item in mItems)
				if (item is DBTestRun run && run.ProjectReference == project.Key) yield return run;
		}
		internal DBRecord Find(long key) { return mItems.Find(x => x.Key == key); }
		internal void Put(T item)
		{
			int i = mItems.FindIndex(x => x.Key == item.Key);
			if (i < 0) mItems.Add(item); else mItems[i] = item;
		}
	}

	[Serializable]
	public class DB
	{
		static DB sInstance;
		[NonSerialized] string mPath;
		long mNextKey = 1;

		public DBTable<DBTestDescription> TestDescriptionCollection { get; } = new DBTable<DBTestDescription>();
		public DBTable<DBTestDescriptionConfig> TestDescriptionConfigCollection { get; } = new DBTable<DBTestDescriptionConfig>();
		public DBTable<DBProjectItem> ProjectCollection { get; } = new DBTable<DBProjectItem>();
		public DBTable<DBTestRun> TestRunCollection { get; } = new DBTable<DBTestRun>();
		public DBTable<DBPipelineConfiguration> PipelineConfigurationCollection { get; } = new DBTable<DBPipelineConfiguration>();
		public DBTable<DBUserItem> UserCollection { get; } = new DBTable<DBUserItem>();
		public DBTable<DBSystemItem> SystemCollection { get; } = new DBTable<DBSystemItem>();

		/// <summary>The database of the file named by CYDETEC_DB, else of a file in the user's application data.</summary>
		public static DB Get()
		{
			if (sInstance == null)
			{
				string path = Environment.GetEnvironmentVariable("CYDETEC_DB");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CydeTec", "cydetec.db");
				Open(path);
			}
			return sInstance;
		}

		/// <summary>Connects to the database kept in the file at path; a missing file starts an empty database.</summary>
		public static void Open(string path)
		{
			if (File.Exists(path))
			{
				using (FileStream fs = File.OpenRead(path))
					sInstance = (DB)new BinaryFormatter().Deserialize(fs);
				sInstance.mPath = path;
				return;
			}
			sInstance = new DB { mPath = path };
			// project 0 is the root folder that holds every other project
			sInstance.ProjectCollection.Put(new DBProjectItem("..", "", 0) { Key = 0 });
			sInstance.UserCollection.Add(new DBUserItem { FirstName = "Default", LastName = "Subject", IsSubject = true });
			sInstance.UserCollection.Add(new DBUserItem { FirstName = "Default", LastName = "Operator", IsOperator = true });
		}

		internal DBRecord Find(Type t, long key)
		{
			foreach (PropertyInfo p in GetType().GetProperties())
				if (p.PropertyType.IsGenericType && p.PropertyType.GetGenericArguments()[0].IsAssignableFrom(t))
					return (DBRecord)p.PropertyType.GetMethod("Find", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.GetValue(this), new object[] { key });
			return null;
		}

		internal void Commit(DBRecord r)
		{
			if (r.Key < 0) r.Key = mNextKey++;
			foreach (PropertyInfo p in GetType().GetProperties())
				if (p.PropertyType.IsGenericType && p.PropertyType.GetGenericArguments()[0].IsInstanceOfType(r))
					p.PropertyType.GetMethod("Put", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.GetValue(this), new object[] { r });
			Save();
		}

		internal void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(mPath)));
			using (FileStream fs = File.Create(mPath))
				new BinaryFormatter().Serialize(fs, this);
		}
	}

	[Serializable]
	public class DBTestDescription : DBPropsRecord
	{
		public DBTestDescription(string qualifiedName) { Name = qualifiedName; }

		public static string MakeTestQualifiedName(SnapInDescription d) { return "Test." + d.Name; }

		public List<DBTestDescriptionConfig> GetConfigsOwned()
		{
			List<DBTestDescriptionConfig> l = new List<DBTestDescriptionConfig>();
			foreach (DBTestDescriptionConfig c in DB.Get().TestDescriptionConfigCollection)
				if (c.TestDescriptionKey == Key) l.Add(c);
			return l;
		}

		public List<DBTestDescriptionConfig> GetConfigsOwned(string name)
		{
			return GetConfigsOwned().FindAll(c => c.Name == name);
		}
	}

	/// <summary>A saved test configuration; ConfigObject holds it serialized.</summary>
	[Serializable]
	public class DBTestDescriptionConfig : DBRecord
	{
		byte[] mConfigData;
		public DBTestDescriptionConfig() { }
		public DBTestDescriptionConfig(long key) { Load(key); }
		public long TestDescriptionKey { get; set; }
		public long ProjectLink { get; set; }

		/// <summary>Reading gives a fresh copy of the stored object.</summary>
		public object ConfigObject
		{
			get
			{
				if (mConfigData == null) return null;
				using (MemoryStream ms = new MemoryStream(mConfigData))
					return new BinaryFormatter().Deserialize(ms);
			}
			set
			{
				using (MemoryStream ms = new MemoryStream())
				{
					new BinaryFormatter().Serialize(ms, value);
					mConfigData = ms.ToArray();
				}
			}
		}
	}

	[Serializable]
	public class DBProjectItem : DBRecord
	{
		public DBProjectItem(long key) { Load(key); }
		public DBProjectItem(string name, string description, long parentKey) { Name = name; Description = description; ParentKey = parentKey; }
		public string Description { get; set; }
		public long ParentKey { get; set; }
	}

	[Serializable]
	public class DBTestRun : DBPropsRecord
	{
		public string TestConfigName { get; set; }
		public long TestSubjectLink { get; set; }
		public long TestOperatorLink { get; set; }
		public long RunOnSystem { get; set; }
		public long ProjectReference { get; set; }
		/// <summary>Key of the test run a repetition belongs to; -1 for a test run.</summary>
		public long ParentRun { get; set; } = -1;
	}

	[Serializable]
	public class DBSystemItem : DBRecord
	{
		public static DBSystemItem ThisSystem()
		{
			DBSystemItem s = DB.Get().SystemCollection.FindItemByName(Environment.MachineName);
			if (s == null) DB.Get().SystemCollection.Add(s = new DBSystemItem { Name = Environment.MachineName });
			return s;
		}
	}

	[Serializable]
	public class DBPipelineConfiguration : DBRecord
	{
		public DBPipelineConfiguration(long key) { Load(key); }
	}

	[Serializable]
	public class DBCalibrationItem : DBRecord
	{
		public DBCalibrationItem(long key) { Load(key); }
		public override string ToString() { return Name == null ? "none" : Name + " (" + DateModified.ToShortDateString() + ")"; }
	}

	[Serializable]
	public class DBUserItem : DBRecord
	{
		public string FirstName { get; set; } = "";
		public string LastName { get; set; } = "";
		public bool IsSubject { get; set; }
		public bool IsOperator { get; set; }
		public override string ToString() { return (FirstName + " " + LastName).Trim(); }
	}
}
