/*
 * Two plain holders: a serializable record of a folder's name, id, path and parent id, and a
 * public wrapper around one messaging Folder.
 */
#region IMPORT
using System;
using TORTEZA.SysMessagingItems;
#endregion

namespace TORTEZA.MboxEngine {   

    // Just a simple wrapper object for a folder name mapping.
    [Serializable]
    internal class FolderInfo {
        internal string Name;
        internal string Id;
        internal string Path;
        internal string ParentId;
    }


    public class FolderObject {
        public TORTEZA.SysMessagingItems.Folder objFolder;
        
        public FolderObject(TORTEZA.SysMessagingItems.Folder p_objFolder)
        {
            // Kept as passed, null included.
            objFolder = p_objFolder;
        }
    }
}
