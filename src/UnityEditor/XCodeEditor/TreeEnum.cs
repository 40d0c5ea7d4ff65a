using UnityEngine;
using UnityEditor;

namespace UnityEditor.XCodeEditor
{
	/// <summary>
	/// Says which location a file's path in the Xcode project is relative to.
	/// </summary>
	public enum TreeEnum {
		ABSOLUTE, // Has full path.
        GROUP, // File is relative to it's enclosing group.
		BUILT_PRODUCTS_DIR, // Xcode product directory (for build time build products)
		DEVELOPER_DIR,
		SDKROOT,
        SOURCE_ROOT, // the directory holding the .xcodeproj file 
	}
}
