/*
 * Keeps the state of one user session: identifiers, open, update and close times, the user's name,
 * password and culture, login times, and a table of custom values. It also holds references to an
 * application context, a proxy context and session filters. The constructor gives every field an
 * empty string, DateTime.MinValue, -1 or null, and creates an application context when none is
 * passed. Dispose disposes whichever of these objects are set. MountCustomValuesTable builds a
 * DataTable with Key and Vl columns, and FillCustomValuesTable copies CustomValue into such a
 * table, so the table has to be built before it is filled.
 */
using System;
using Brabevex.Collections;
using Brabevex.Flow;
using System.Data;

namespace Brabevex.Context
{
	/// <summary>
	/// Description of SessionContext.
	/// </summary>
	public class BrabevexSessionContext : IDisposable
	{
		#region Instance variables
		private string brabevexId;
		private short brabevexTp;
		/// <summary>
		/// DateTime.MinValue here and in the other time fields means the time has not been set yet.
		/// </summary>
		private DateTime brabevexOpened;
		private DateTime brabevexUpdated;
		private DateTime brabevexClosed;
		private string brabevexUserId;
		private string brabevexUserName;
		private string brabevexUserPassword;
		private string brabevexUserCulture;
		private string brabevexConfigNameSufix;
		private DateTime thisLogin;		
		private DateTime firstLogin;		
		private DateTime lastLogin;		
		/// <summary>
		/// Starts at -1 until a caller assigns it.
		/// </summary>
		private int brabevexPInstance;
		/// <summary>
		/// Created by the constructor with capacity 20. Dispose disposes it but keeps the
		/// reference.
		/// </summary>
		private BrabevexHashTable brabevexCustomValue;
		private BrabevexApplicationContext brabevexApplication;
		private BrabevexProxyContext brabevexProxy;
		//Filters for security and more
		private BrabevexSessionFilter brabevexFilters;
		private String brabevexWSName;
		#endregion

		#region Builders
		/// <summary>
		/// Passing null means every session built this way gets its own new application context.
		/// </summary>
		public BrabevexSessionContext()
			: this( null )
		{
		}

		public BrabevexSessionContext( BrabevexApplicationContext application )
		{
			brabevexId = "";
			brabevexTp = 1;
			brabevexOpened = DateTime.MinValue;
			brabevexUpdated = DateTime.MinValue;
			brabevexClosed = DateTime.MinValue;
			brabevexUserId = "";
			brabevexUserName = "";
			brabevexUserPassword = "";
			// Only the culture's name is kept, so the session does not hold the current culture
			// object itself.
			brabevexUserCulture = System.Globalization.CultureInfo.CurrentCulture.Name;
			brabevexConfigNameSufix = "";
			thisLogin = DateTime.MinValue;
			firstLogin = DateTime.MinValue;	// First login of the user 
			lastLogin = DateTime.MinValue;    // Previous login
			brabevexPInstance = -1;
			brabevexCustomValue = new BrabevexHashTable(20);

			// A context passed in is stored as is, not copied, and Dispose disposes it all the
			// same. A context shared by several sessions is therefore disposed by the first of
			// them to be disposed.
			if (application == null)
				brabevexApplication = new BrabevexApplicationContext();
			else
				brabevexApplication = application;

			brabevexProxy = null;
			brabevexFilters = null;
			brabevexWSName = "";
		}
		#endregion
		
		#region Dispose related
		/// <summary>
		/// Dispose method
		/// </summary>
		public virtual void Dispose()
		{
			// The reference is not cleared, so after Dispose the CustomValue property still
			// returns the disposed table.
			if (brabevexCustomValue != null)
			{
				brabevexCustomValue.Dispose();
			}
				

			if (brabevexApplication != null)
			{
				brabevexApplication.Dispose();
				brabevexApplication = null;
			}

			if (brabevexProxy != null)
			{
				brabevexProxy.Dispose();
				brabevexProxy = null;
			}

			if (brabevexFilters != null)
			{
				brabevexFilters.Dispose();
				brabevexFilters = null;
			}

			// After an explicit Dispose the finalizer does not run.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Destructor
		/// </summary>
		~BrabevexSessionContext()
		{
			// The application, proxy, filters and custom values may be shared with other sessions
			// and may already be finalized, so the finalizer lets them go without disposing them.
			brabevexApplication = null;
			brabevexProxy = null;
			brabevexFilters = null;
			brabevexCustomValue = null;
			// With every field already null, this call skips each disposal and only suppresses
			// finalization.
			Dispose();
		}
		
		#endregion

		#region Properties
		public string Id
		{
			get { return brabevexId; }
			set {brabevexId = value; }
		}
		
		public short Tp
		{
			get { return brabevexTp; }
			set { brabevexTp = value; }
		}
		
		public DateTime OpenedAt
		{
			get { return brabevexOpened; }
			set { brabevexOpened = value; }
		}
		
		public DateTime UpdatedAt
		{
			get { return brabevexUpdated; }
			set { brabevexUpdated = value; }
		}
		
		public DateTime ClosedAt
		{
			get { return brabevexClosed; }
			set { brabevexClosed = value; }
		}
		
		public string UserId
		{
			get { return brabevexUserId; }
			set { brabevexUserId = value; }
		}
		
		public string UserName
		{
			get { return brabevexUserName; }
			set { brabevexUserName = value; }
		}
		
		public string UserPassword
		{
			get { return brabevexUserPassword; }
			set { brabevexUserPassword = value; }
		}
		
		public string UserCulture
		{
			get { return brabevexUserCulture; }
			set { brabevexUserCulture = value; }
		}
		
		public string ConfigNameSufix
		{
			get { return brabevexConfigNameSufix; }
			set { brabevexConfigNameSufix = value; }
		}

		public DateTime ThisLogin
		{
			get { return thisLogin; }
			set { thisLogin = value; }
		}

		public DateTime FirstLogin
		{
			get { return firstLogin; }
			set { firstLogin = value; }
		}

		public DateTime LastLogin
		{
			get { return lastLogin; }
			set { lastLogin = value; }
		}
		
		public int PInstance
		{
			get { return brabevexPInstance; }
			set { brabevexPInstance = value; }
		}
		
		/// <summary>
		/// Replacing the table does not dispose the previous one.
		/// </summary>
		public BrabevexHashTable CustomValue
		{
			get { return brabevexCustomValue; }
			set { brabevexCustomValue = value; }
		}
		
		/// <summary>
		/// Application and ApplicationContext read and write the same field, so setting either one
		/// changes both.
		/// </summary>
		public BrabevexApplicationContext Application
		{
			get { return brabevexApplication; }
			set { brabevexApplication = value; }
		}

		public BrabevexApplicationContext ApplicationContext
		{
			get { return brabevexApplication; }
			set { brabevexApplication = value; }
		}

		/// <summary>
		/// Proxy and ProxyContext share one field in the same way.
		/// </summary>
		public BrabevexProxyContext Proxy
		{
			get { return brabevexProxy; }
			set { brabevexProxy = value; }
		}

		public BrabevexProxyContext ProxyContext
		{
			get { return brabevexProxy; }
			set { brabevexProxy = value; }
		}

		public BrabevexSessionFilter Filters
		{
			get { return brabevexFilters; }
			set { brabevexFilters = value; }
		}
		
		public string BrabevexWSName
		{
			get { return brabevexWSName; }
			set { brabevexWSName = value; }
		}
		#endregion

		#region Utilities methods

		/// <summary>
		/// Creates a the data table to hold the values of the CustomValues property
		/// </summary>
		/// <returns>An empty table with the following columns: Key, Vl</returns>
		public static DataTable MountCustomValuesTable()
		{
			// Both columns are typed Object, so keys and values of any type fit without
			// conversion.
			DataTable	customTable = new DataTable("CustomValue");
			DataColumn	dc;
			DataColumn[] dcCustom;

			dc = new DataColumn();
			// Type.GetType("System.Object") gives the same type as typeof(object).
			dc.DataType = System.Type.GetType("System.Object");
			dc.ColumnName = "Key";
			dc.ReadOnly = false;
			// Because of the unique flag and the primary key, a second row with an equal Key
			// throws a ConstraintException, and Key may not hold DBNull.
			dc.Unique = true;
			dc.AutoIncrement = false;
			customTable.Columns.Add(dc);

			dc = new DataColumn();
			dc.DataType = System.Type.GetType("System.Object");
			dc.ColumnName = "Vl";
			dc.ReadOnly = false;
			dc.Unique = false;
			dc.AutoIncrement = false;
			customTable.Columns.Add(dc);

			dcCustom = new DataColumn[1];
			dcCustom[0] = customTable.Columns["Key"];
			// Setting the primary key also makes the Key column reject null values.
			customTable.PrimaryKey = dcCustom;

			dcCustom = null;
			dc = null;

			return customTable;
		}

		/// <summary>
		/// Fills the values of the CustomValues table
		/// </summary>
		/// <param name="table">The table to fill.Must have already the needed columns </param>
		/// <param name="customValues">The values source</param>
		/// <returns>The number of rows filled</returns>
		public static int FillCustomValuesTable(DataTable table, BrabevexHashTable customValues )
		{
			System.Collections.IDictionaryEnumerator _enumerator = null;
			DataRow row;
			int i = 0;

			// Old rows are removed first, so the table holds only rows from this call.
			table.Clear();
			_enumerator = customValues.GetEnumerator();
			_enumerator.Reset();

			// The loop runs Count times and calls MoveNext once per pass, so each entry is copied
			// once. An empty source leaves the table empty and returns 0.
			for (int pos=0; pos < customValues.Count; pos++)
			{
				_enumerator.MoveNext();

				row = table.NewRow();

				// The columns Key and Vl must already exist, as built by MountCustomValuesTable,
				// or this indexer throws.
				row["Key"] = _enumerator.Key;
				row["Vl"] = _enumerator.Value;

				table.Rows.Add(row);
				i++;
			}

			_enumerator = null;

			// On success this equals customValues.Count.
			return i;
		}
		#endregion
	}
}
