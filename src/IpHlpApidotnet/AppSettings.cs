/*
 * Holds the application's user settings in one shared AppSettings object and writes it to a file
 * with the SOAP formatter. Callers reach it through Default, change values through the properties,
 * and call Save or Load. Both take an optional file name that replaces the stored path; without
 * one, the path falls back to apptraffmon.config in the application's base directory. Load
 * replaces Default with a freshly deserialized object, so references taken from Default earlier
 * keep the old values. Setting LaunchOnStartup also adds or removes an entry under the current
 * user's Run registry key.
 */
using System;
using Microsoft.Win32;

namespace IpHlpApidotnet
{
	[Serializable()]
	public class AppSettings
	{
		#region private variables
		[NonSerialized]
		private static AppSettings defaultInstance = new AppSettings();
		[NonSerialized]
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(AppSettings));
		[NonSerialized]
		private static System.Runtime.Serialization.Formatters.Soap.SoapFormatter XMLFormat = new System.Runtime.Serialization.Formatters.Soap.SoapFormatter();

		private double _PricePerMegabyte = 1.2;
		private bool _ShowOnlyCurrentUserProcesses;

		private bool _LaunchOnStartup;
		private string _KeyName = String.Empty;

		private bool _UseProxy;

		private bool _PasswordedOptions;

		private int _CoordX = int.MaxValue;
		private int _CoordY = int.MaxValue;
		private int _PasswordHash = "<default-password>".GetHashCode();
		private ShowInfo _ShowInfo = ShowInfo.Costs;

		private System.Drawing.Color _GridColor;
		private System.Drawing.Color _GridTextColor;
		private System.Drawing.Color _StatusBarColor;
		private System.Drawing.Color _StatusBarTextColor;

		private int _ProcessesListRefreshInterval = 60;
		private MonitoredApplicationsList _MonitoredApplicationsList = new MonitoredApplicationsList();
		private ProxiesList _ProxiesList = new ProxiesList();

		[NonSerialized]
		private string _ConfigFileName = "";
		#endregion
	
		public static AppSettings Default
		{
			get
			{
				return defaultInstance;
			}
		}
	
		/// <summary>
		/// Private, so callers get settings only through Default or Load. Deserialization does not
		/// run this constructor, so these colours come from the file instead.
		/// </summary>
		private AppSettings()
		{
			_ShowInfo = ShowInfo.Costs;
			_StatusBarColor = System.Drawing.Color.DarkSlateGray;
			_StatusBarTextColor = System.Drawing.Color.Red;
			GridColor = System.Drawing.Color.Teal;
			GridTextColor = System.Drawing.Color.White;
		}
		
		private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e)
		{
		}
		
		private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		public double PricePerMegabyte
		{
			get
			{
				return _PricePerMegabyte;
			}
			set
			{
				_PricePerMegabyte = value;
			}
		}
		public bool ShowOnlyCurrentUserProcesses
		{
			get
			{
				return _ShowOnlyCurrentUserProcesses;
			}
			set
			{
				_ShowOnlyCurrentUserProcesses = value;
			}
		}
		/// <summary>
		/// Opens the Run key writable; if opening it throws, the method gives up quietly without
		/// touching the registry.
		/// </summary>
		private void SetLaunchOnStartup (bool flag, string Name)
		{
			//HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run
			RegistryKey rk = Registry.CurrentUser;
			// A null or empty name falls back to a fixed entry name, so writing and deleting still
			// target one value.
			if (Name == null || Name == String.Empty)
			{
				Name = "AppTraffMonitorLite";
			}
			RegistryKey rkSetup;
			try
			{
				rkSetup = rk.OpenSubKey ("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
			}
			catch
			{
				rk.Close();
				return;
			}
			if (flag == true)
			{
				String value = System.Reflection.Assembly.GetEntryAssembly().Location;
				// The entry is written only when the entry assembly's path ends in "exe"; any
				// other host leaves the registry unchanged.
				if (value.EndsWith("exe"))
				{
					rkSetup.SetValue (Name, value);
				}
			}
			else
			{
				try
				{
					// DeleteValue throws when no value of that name exists; the empty catch makes
					// turning the option off when it is already off harmless.
					rkSetup.DeleteValue (Name);
				}
				catch
				{

				}
			}
			if (rkSetup != null)
			{
				rkSetup.Close();
			}
		}

		public bool LaunchOnStartup
		{
			get
			{
				return _LaunchOnStartup;
			}
			set
			{
				_LaunchOnStartup = value;
				// Writes or deletes the registry entry right away, using KeyName as the entry name
				// and the flag held by Default.
				SetLaunchOnStartup (Default.LaunchOnStartup, KeyName);
			}
		}

		public string KeyName
		{
			get
			{
				return _KeyName;
			}
			set
			{
				_KeyName = value;
			}
		}
		public int CoordX
		{
			get
			{
				return _CoordX;
			}
			set
			{
				_CoordX = value;
			}
		}
		public int CoordY
		{
			get
			{
				return _CoordY;
			}
			set
			{
				_CoordY = value;
			}
		}

		public bool UseProxy
		{
			get
			{
				return _UseProxy;
			}
			set
			{
				_UseProxy = value;
			}
		}

		public bool PasswordedOptions
		{
			get
			{
				return _PasswordedOptions;
			}
			set
			{
				_PasswordedOptions = value;
			}
		}

		public int PasswordHash
		{
			get
			{
				return _PasswordHash;
			}
			set
			{
				_PasswordHash = value;
			}
		}

		public ShowInfo ShowInfo
		{
			get
			{
				return _ShowInfo;
			}
			set
			{
				_ShowInfo = value;
			}
		}

		public System.Drawing.Color GridColor 
		{
			get
			{
				return _GridColor;
			}
			set
			{
				_GridColor = value;
			}
		}

		public System.Drawing.Color GridTextColor
		{
			get
			{
				return _GridTextColor;
			}
			set
			{
				_GridTextColor = value;
			}
		}

		public System.Drawing.Color StatusBarColor 
		{
			get
			{
				return _StatusBarColor;
			}
			set
			{
				_StatusBarColor = value;
			}
		}

		public System.Drawing.Color StatusBarTextColor
		{
			get
			{
				return _StatusBarTextColor;
			}
			set
			{
				_StatusBarTextColor = value;
			}
		}

		public int ProcessesListRefreshInterval
		{
			get
			{
				return _ProcessesListRefreshInterval;
			}
			set
			{
				if (_ProcessesListRefreshInterval != value)
				{
					_ProcessesListRefreshInterval = value;
				}

			}
		}

		/// <summary>
		/// There is no setter: callers edit the contained list in place, and the field is saved
		/// along with the other settings.
		/// </summary>
		public MonitoredApplicationsList MonitoredApplicationsList 
		{
			get
			{
				return _MonitoredApplicationsList;
			}
		}

		public ProxiesList ProxiesList 
		{
			get
			{
				return _ProxiesList;
			}
		}

		public string ConfigFileName
		{
			get
			{
				if (_ConfigFileName == null || _ConfigFileName == string.Empty)
				{
					// BaseDirectory usually ends in a separator, so GetDirectoryName returns that
					// directory itself; for example "C:\App\" gives "C:\App\apptraffmon.config".
					_ConfigFileName = System.IO.Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + @"\apptraffmon.config";
				}
				return _ConfigFileName;
			}
			set
			{
				_ConfigFileName = value;
			}
		}

		/// <summary>
		/// Counts Load failures that led to deleting the file; after two, a bad file is only logged
		/// and no longer deleted.
		/// </summary>
		private int _ErrorLevel;

		public void Save()
		{
			Save(null);
		}
		/// <summary>
		/// A non-empty name overwrites this instance's stored path before saving. Failures are
		/// logged and not rethrown.
		/// </summary>
		public void Save(string filename)
		{
			if (filename != null && filename != string.Empty)
			{
				_ConfigFileName = filename;
			}

			try
			{
				using (System.IO.FileStream fs = System.IO.File.Create(ConfigFileName))
				{
					// Serializes the shared defaultInstance, not necessarily the object Save was
					// called on.
					XMLFormat.Serialize(fs, defaultInstance);
				}
			}
			catch(Exception ex)
			{
				log.Error("Method [" + new System.Diagnostics.StackFrame(0).GetMethod().Name + "]. " + ex.Message);
			}
		}	
	
		public void Load()
		{
			Load(null);
		}
		/// <summary>
		/// A missing file is not an error: the current settings stay in place and nothing is
		/// logged.
		/// </summary>
		public void Load(string filename)
		{
			if (filename != null && filename != string.Empty)
			{
				_ConfigFileName = filename;
			}

			if (System.IO.File.Exists(ConfigFileName))
			{
				System.IO.FileStream fs = System.IO.File.OpenRead(ConfigFileName);
				try
				{
					// Succeeds only if the file holds an AppSettings; the counter resets so later
					// failures may again delete the file.
					defaultInstance = (AppSettings)XMLFormat.Deserialize(fs);
					fs.Close();
					
					_ErrorLevel = 0;
				}
				catch(Exception ex)
				{
					fs.Close();
					// On failure the unreadable file is deleted. The recursive Load then finds no
					// file and returns, so the old settings stay in effect.
					if (_ErrorLevel < 2)
					{
						System.IO.File.Delete(ConfigFileName);
						Load(null);
						_ErrorLevel++;
					}
					log.Debug("Method [" + new System.Diagnostics.StackFrame(0).GetMethod().Name + "]. " + ex.Message);
				}
			}
			return;
		}	
	}
}
