using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CalmeVik.VB.Ctrl.My
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced)]
	internal sealed class MySettings : ApplicationSettingsBase
	{
		public static MySettings Default
		{
			get
			{
				return MySettings.defaultInstance;
			}
		}

		private static MySettings defaultInstance = (MySettings)SettingsBase.Synchronized(new MySettings());
	}
}
namespace CalmeVik.VB.Ctrl.My
{
	[HideModuleName, DebuggerNonUserCode, StandardModule]
	internal sealed class MySettingsProperty
	{
		[System.ComponentModel.Design.HelpKeyword("My.Settings")]
		internal static global::CalmeVik.VB.Ctrl.My.MySettings Settings
		{
			get
			{
				return global::CalmeVik.VB.Ctrl.My.MySettings.Default;
			}
		}
	}
}
