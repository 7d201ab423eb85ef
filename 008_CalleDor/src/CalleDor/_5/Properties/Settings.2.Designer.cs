using System.CodeDom.Compiler;
using System.Configuration;
using System.Runtime.CompilerServices;
namespace CalleDor._5.Properties
{
	[CompilerGenerated]
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
	{
		public Settings()
		{
		}
	}
}
