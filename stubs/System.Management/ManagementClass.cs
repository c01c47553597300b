// Stand-in for WMI's System.Management, which Mono does not implement, on a machine that is not Windows.
// It stands in for the operating system and shuts nothing down: InvokeMethod writes the class, the method
// and the parameters that were set to standard output, e.g. "Win32_OperatingSystem.Win32Shutdown Flags=12 Reserved=0".
// Only the members that frmMain calls are here.
using System.Collections;
using System.Collections.Generic;

namespace System.Management
{
	public class ManagementBaseObject : System.ComponentModel.Component
	{
		#region "Members"
		protected string ClassName;
		private Dictionary<string, object> Properties = new Dictionary<string, object>();
		#endregion

		public ManagementBaseObject(string className)
		{
			ClassName = className;
		}

		public object this[string propertyName]
		{
			get { return Properties.ContainsKey(propertyName) ? Properties[propertyName] : null; }
			set { Properties[propertyName] = value; }
		}

		public override string ToString()
		{
			string text = "";

			foreach (KeyValuePair<string, object> property in Properties)
			{
				text += " " + property.Key + "=" + property.Value;
			}

			return text;
		}
	}

	public class ManagementObject : ManagementBaseObject
	{
		public ManagementObject(string className) : base(className)
		{
		}

		public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
		{
			Console.WriteLine(ClassName + "." + methodName + inParameters);
			return new ManagementBaseObject("__PARAMETERS");
		}
	}

	public class ManagementClass : ManagementObject
	{
		#region "Members"
		public ManagementScope Scope = new ManagementScope();
		#endregion

		public ManagementClass(string path) : base(path)
		{
		}

		public ManagementBaseObject GetMethodParameters(string methodName)
		{
			return new ManagementBaseObject("__PARAMETERS");
		}

		/// <summary>
		/// The class stands for the running system, so it has one instance.
		/// </summary>
		public ManagementObjectCollection GetInstances()
		{
			return new ManagementObjectCollection(new ManagementObject(ClassName));
		}
	}

	public class ManagementObjectCollection : IEnumerable
	{
		private ManagementObject[] Objects;

		public ManagementObjectCollection(params ManagementObject[] objects)
		{
			Objects = objects;
		}

		public IEnumerator GetEnumerator()
		{
			return Objects.GetEnumerator();
		}
	}

	public class ManagementScope
	{
		public ConnectionOptions Options = new ConnectionOptions();
	}

	public class ConnectionOptions
	{
		public bool EnablePrivileges;
	}

	public class InvokeMethodOptions
	{
	}
}
