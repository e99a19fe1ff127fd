/*
 * Holds the program's shared values in static fields: paths, flags, values read from appSettings,
 * and reader and writer kinds whose Description attributes pack several ';'-separated fields into
 * one string. Every caller reads and writes these statics directly, so a value set anywhere is
 * seen program-wide. One lazily created CyvaVexComponentCommonStructure hands out a single
 * ExceptionLogger.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using Logger;

namespace RalteVik.Models
{
    public static class Common
    {
        public static bool IsDemoVersion = true;
        public static string MAX_SPLIT_LIMIT = null;
        /// <summary>
        /// Trims every trailing separator, so a caller appends its own; for example C:\App\ becomes
        /// C:\App.
        /// </summary>
        public static string DynamicDllPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', Path.DirectorySeparatorChar);
        public static string AppDir_Guid = null;
        /// <summary>
        /// Read once, when the class is first used; a later change to the temp setting is not
        /// picked up.
        /// </summary>
        public static string TempFolderPath = Path.GetTempPath();
        public static string ReaderXMLTagName = "Reader";
        public static string WriterXMLTagName = "Writer";
    }

    /// <summary>
    /// The settings the program reads from its configuration.
    /// </summary>
    public static class ApplicationSettingInfo
    {
        public static string Company;
        public static string Product;
        public static string BuyWebsite;
        public static string ContactSupportWebsite;
        public static string HelpWebsite;
        public static string ProductExeName;
        public static string ProductWebsite;
        public static string ReaderName;
        public static string ScanFileExt;
        public static string Version;
        public static string VersionSequence;
        public static string ProductFacebookLink;
        public static string ProductGoogleplusLink;
        public static string ProductTwitterLink;
        public static string ProductYoutubeLink;
        public static string UpdateLink;
        public static string TempPathForDownloadUpdate;
        public static string ReportIssueLink;
        public static string HelpContent;
        public static ArrayList ScanExtensionList;

        /// <summary>
        /// The company's website: the ProductWebsite setting.
        /// </summary>
        public static string CyvaVexWebsite
        {
            get { return ProductWebsite; }
        }
    }

    public static class Settings
    {
        public static string GetSettingValue(string p_strKey)
        {
            // The AppSettings indexer gives null for a key that is absent, so callers must expect
            // null.
            return ConfigurationManager.AppSettings[p_strKey];
        }
    }

    public enum Product_Export_Modes
    {
        UNKNOWN,
        MBOXTOPST
    }

    /// <summary>
    /// Description: name;extensions;class;extension
    /// </summary>
    public enum Readers
    {
        UNKNOWN,
        /// <summary>
        /// Splitting on ';' gives four fields, and the second splits on ',' into three extensions.
        /// ZIP has no Description attribute at all.
        /// </summary>
        [Description("MBOX;.mbox,.mbx,.mbs;TORTEZA.MboxEngine.MailAnalyser;.mbox")]
        MBOX,
        ZIP
    }

    /// <summary>
    /// Description: name;class;extension;name
    /// </summary>
    public enum Writers
    {
        UNKNOWN,
        /// <summary>
        /// Splitting on ';' puts the writer class name second and ".pst" third.
        /// </summary>
        [Description("PST;TORTEZA.PSTWriter.PSTWriter;.pst;PST")]
        PST
    }

    /// <summary>
    /// The export grid's count columns.
    /// </summary>
    public enum STATUS_UPDATE_COLUMN_NOS
    {
        /// <summary>
        /// The values are grid column indexes, so a success count goes to column 2 and a failure
        /// count to column 3.
        /// </summary>
        SUCCESS = 2,
        FAILED = 3
    }

    public static class RdrWriXMlAttributes
    {
        public const string Name = "Name";
        public const string ClassName = "ClassName";
        public const string Dll = "Dll";
        public const string Extensions = "Extensions";
    }

    public class ReaderScanParam
    {
        public string FILE_PATH;
        public string EXTRA_FILE_PATH;
        public string DESERIALIZE_FILE_PATH;
        public string READER_TYPE;
    }

    public class CyvaVexComponentCommonStructure
    {
        private static CyvaVexComponentCommonStructure m_objInstance = null;
        private ExceptionLogger m_objLogger = null;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static CyvaVexComponentCommonStructure GetInstance()
        {
            if (m_objInstance == null)
            {
                m_objInstance = new CyvaVexComponentCommonStructure();
            }
            return m_objInstance;
        }

        /// <summary>
        /// Creates one logger on the first request and reuses it afterwards; every ExceptionLogger
        /// writes through the same static log4net logger.
        /// </summary>
        public ExceptionLogger GetLoggerInstance()
        {
            if (m_objLogger == null)
            {
                m_objLogger = new ExceptionLogger();
            }
            return m_objLogger;
        }
    }
}
