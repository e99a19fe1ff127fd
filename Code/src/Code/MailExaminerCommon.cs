/*
 * Shared option and result types that pass between the program, its readers and its writers.
 * ScanParams bundles what one scan is asked to do and nests GetParams, which carries the
 * attachment and object filters. CreateParam holds the paths a reader is made with;
 * ReaderManager.GetReader reads only its source and destination paths. ClsFolderCompletion reports
 * one finished folder with its item count.
 */
namespace TORTEZA.MailExaminerCommon
{
    public enum ScanType
    {
        Normal,
        DEEP_SCAN,
        QUICK_SCAN
    }

    public enum Mode
    {
        Show,
        Export,
        Normal
    }

    public enum MailItemType
    {
        EnumDCMAILTYPE
    }

    public class CheckItemType
    {
        public bool bChkAll;
    }

    public class AttachFilterOptions
    {
    }

    public class ObjectFilter
    {
        public bool bIsEmailFilter;
    }

    public class GetParams
    {
        public AttachFilterOptions AttachFilter;
        /// <summary>
        /// Defaults to Show, so a GetParams built without setting it asks for display rather than
        /// export.
        /// </summary>
        public Mode EnumMode = Mode.Show;
        public ObjectFilter ObjectFilter;
    }

    /// <summary>
    /// What a reader's Scan is asked to do.
    /// </summary>
    public class ScanParams
    {
        public ScanType m_objScanType;
        public int m_iNumOfThreadsInPool;
        public Mode m_objMode;
        public CheckItemType m_objCheckItemType;
        public GetParams m_objGetParams;
        /// <summary>
        /// Not set by the constructor, so it stays false unless the caller assigns it afterwards.
        /// </summary>
        public bool m_bMaintainFolderHiearchy;

        /// <summary>
        /// Takes every field except m_bMaintainFolderHiearchy and stores each argument as given,
        /// with no checks on the thread count or on null parameters.
        /// </summary>
        public ScanParams(ScanType p_objScanType, int p_iNumOfThreadsInPool, Mode p_objMode, CheckItemType p_objCheckItemType, GetParams p_objGetParams)
        {
            m_objScanType = p_objScanType;
            m_iNumOfThreadsInPool = p_iNumOfThreadsInPool;
            m_objMode = p_objMode;
            m_objCheckItemType = p_objCheckItemType;
            m_objGetParams = p_objGetParams;
        }
    }

    /// <summary>
    /// What a reader is created with.
    /// </summary>
    public class CreateParam
    {
        public string m_strSourcePath;
        public string m_strDeSerialiseFilePath;
        public string m_ExtraFilesPath;
        public string m_strFileType;
        public string m_strDestinationPath;
    }

    public class DeSerialiseParams
    {
        public string m_strSourcePath;
        public string m_strDestinationPath;
        public string m_strDeserialiseFilePath;
    }

    public class ClsFolderCompletion
    {
        public TORTEZA.SysMessagingItems.FolderID m_objFolderID;
        /// <summary>
        /// Unsigned, so a folder count can never be negative.
        /// </summary>
        public uint m_uiFolderItemsCnt;
    }
}
