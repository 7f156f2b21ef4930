// Stand-in for the StandaloneFileBrowser plug-in (SFB; native file dialogs), written from the calls in src/.
// There is no dialog here: SaveFilePanel answers the path the dialog would propose.
using System.IO;

namespace SFB
{
	public struct ExtensionFilter
	{
		public string Name;
		public string[] Extensions;

		public ExtensionFilter(string filterName, params string[] filterExtensions)
		{
			Name = filterName;
			Extensions = filterExtensions;
		}
	}

	public class StandaloneFileBrowser
	{
		// directory (the current folder when empty) + defaultName + "." + the first extension of the first filter.
		public static string SaveFilePanel(string title, string directory, string defaultName, ExtensionFilter[] extensions)
		{
			string name = extensions != null && extensions.Length > 0 && extensions[0].Extensions?.Length > 0 ? defaultName + "." + extensions[0].Extensions[0] : defaultName;
			return Path.Combine(string.IsNullOrEmpty(directory) ? Directory.GetCurrentDirectory() : directory, name);
		}
	}
}
