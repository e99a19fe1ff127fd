/*
 * Reads mbox-style mail files, either one file or every qualifying file under a directory, and
 * reports mailboxes, folders, mails and attachments through events. A deep scan splits each file
 * into byte ranges that pool threads search for mail boundaries, pushing MboxMailInfo offsets onto
 * a shared synchronized queue; one writer thread drains that queue, cuts each mail into a
 * temporary EML file, maps its headers and raises eGetMail. Found mails stay in m_objAllMails by
 * mail ID, so later GetMail, GetFolderItems and GetAttachment calls can cut them out again. Scan
 * or QuickScan must run first; Serialize and the deserializing constructor save and restore that
 * index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using TORTEZA.MboxHelper;
using TORTEZA.Exceptions;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysReader2Helper;
using TORTEZA.MessagingHelper;
using TORTEZA.MemoryMappedFiles;

namespace TORTEZA.MboxEngine
{
	/// <summary>
	/// This is the MailAnalyser class, which represents the Mbox reader.
	/// </summary>
	public class MailAnalyser :TORTEZA.Reader.Reader2.IReader2, TORTEZA.Reader.IReader
	{
		#region Class Level Variable
		/// <summary>
		/// Stop flag read by every scan loop and worker. StopProcess and SetProcessFlag set it and
		/// Reset clears it. Loops test it between bytes or items, so a stop takes effect at the
		/// next check, not at once.
		/// </summary>
		private bool m_bStopProcess;
		/// <summary>
		/// Holds the current source file, destination folder and log. During a folder scan its
		/// source path is switched to each file in turn, and the size, search and writer code all
		/// work from that current path.
		/// </summary>
		private HelperClass m_objHelperClass;
		/// <summary>
		/// Index from mail ID string to MboxMailInfo (offsets, size, EML path). The writer thread
		/// and QuickScan_GetMailInfo fill it, and every retrieval path reads it; Hashtable.Add
		/// throws on a repeated ID.
		/// </summary>
		private Hashtable m_objAllMails;
		/// <summary>
		/// Reader identity. It is part of every generated EML file name and mail ID, and
		/// DeSerialize restores it so that saved mail IDs still resolve.
		/// </summary>
		private Guid m_MailReaderGuid;
		/// <summary>
		/// Root source path as given to the constructor. Unlike the helper's source path it does
		/// not change while the individual files of a folder are scanned, so Scan and QuickScan
		/// test it to tell file mode from folder mode.
		/// </summary>
		private string strSrcFilePath = string.Empty;
		/// <summary>
		/// Destination folder as given to the constructor; GetAttachment builds its output path
		/// from this value instead of the helper's.
		/// </summary>
		private string strDestFolderPath = string.Empty;

		public string m_strSrcFilePath
		{
			get
			{
				return strSrcFilePath;
			}
			set
			{
				strSrcFilePath = value;
			}
		}

		public string m_strDestFolderPath
		{
			get
			{
				return strDestFolderPath;
			}
			set
			{
				strDestFolderPath = value;
			}
		}

		public Guid m_ReaderGuid
		{
			get
			{
				return m_MailReaderGuid;
			}
			set
			{
				m_MailReaderGuid = value;
			}
		}
		//queue for storing all mails
		private Queue m_objQMailObjToWrite;
		/// <summary>
		/// One entry per search thread of the current run. AllThreadsCompleted polls their done
		/// events, which is how the writer learns that no more mails can arrive.
		/// </summary>
		private ThreadParams[]	m_objThreadParams;
		/// <summary>
		/// Mailbox raised most recently. Folder events and ProcessFolderEvent take the mailbox ID
		/// and name from it, so a mailbox event must come before them.
		/// </summary>
		private Mailbox	m_objMailbox;
		/// <summary>
		/// Current folder. The writer stamps its folder ID on each mail and the header mapping uses
		/// its path, so it must point at the file being scanned before a writer starts; SaveEMLFile
		/// and QuickScan_GetMailInfo switch it in folder mode.
		/// </summary>
		private Folder m_objFolder;
		/// <summary>
		/// Last percentage reported through eGetPercentage; in folder mode it accumulates across
		/// files.
		/// </summary>
		private int m_iPercentage;
		/// <summary>
		/// Per-file percentage of the previous mail, used to turn the next file's progress into an
		/// increment of m_iPercentage.
		/// </summary>
		private int m_iPrevPercentage;
		/// <summary>
		/// Mails reported by the current pass. Each writer thread resets it to 0 when it starts, so
		/// completion events raised after a file carry that file's count only.
		/// </summary>
		private uint m_uiSuccessMailCnt;
		private uint m_uiSuccessAttachmentCnt;
		/// <summary>
		/// Wakes the writer thread when the queue may have new items. Search threads set it after
		/// every enqueue and once more when they finish; the writer resets it after waking.
		/// </summary>
		private System.Threading.ManualResetEvent m_objQOptimizationEvent;
		/// <summary>
		/// In Export mode the writer deletes the temporary EML file before raising eGetMail.
		/// </summary>
		Mode m_Mode = Mode.Show;
		/// <summary>
		/// Deep scan finds all mails during Scan; quick scan only lists folders and finds mails per
		/// folder on request.
		/// </summary>
		private TORTEZA.MailExaminerCommon.ScanType m_objScanType = TORTEZA.MailExaminerCommon.ScanType.DEEP_SCAN;
		/// <summary>
		/// Attachment filter taken from the scan parameters; passed to MailHeaderPropertiesMapping
		/// by WriteAllMailsInQForFldr.
		/// </summary>
		AttachFilterOptions m_oAttachFilter;
		/// <summary>
		/// Extensions that disqualify a source file. Created with the field so
		/// GetListOfInvalidExtentions can fill it from any constructor.
		/// </summary>
		ArrayList m_objListOfInvalideFileExtention = new ArrayList();
		/// <summary>
		/// Files whose first bytes passed the mbox check, in the order ValidateFolder found them.
		/// Index 0 anchors the multi-file percentage, and a non-empty list switches mail IDs to the
		/// form that starts with the file path and '*'.
		/// </summary>
		private ArrayList m_objLstFiles;
		/// <summary>
		/// FolderInfo entries built by IterateFolder; GetAllFolders replays them as folder events.
		/// </summary>
		private ArrayList m_objLstFolders;
		/// <summary>
		/// Map from a mail file path to its Folder, filled by RaiseFolderFoundEvent(FolderInfo).
		/// Scan, SaveEMLFile and QuickScan_GetMailInfo use it to switch m_objFolder to the file
		/// being handled.
		/// </summary>
		private Dictionary<string, Folder> m_objFoldrPathToIDMap;
		/// <summary>
		/// Serializes folder-item requests in processFolderParams, since they share the mail index,
		/// counters and m_objFolder.
		/// </summary>
		private object m_objLock = new object();
		/// <summary>
		/// Quick-scan folders keyed by folder ID string; QuickScanGetFolderItems looks up the file
		/// path of a requested folder here.
		/// </summary>
		private Dictionary<string,FolderObject> m_objScannedFolder;

		public Dictionary<string, FolderObject> ScannedFolderList
		{
			get{ return m_objScannedFolder; }
			set{ m_objScannedFolder = value; }
		}

		public Dictionary<string, Folder> FoldrPathToIDMap
		{
			get { return m_objFoldrPathToIDMap; }
			set { m_objFoldrPathToIDMap = value; }
		}

		public ArrayList LstFiles
		{
			get { return m_objLstFiles; }
			set { m_objLstFiles = value; }
		}

		public ArrayList LstFolders
		{
			get { return m_objLstFolders; }
			set { m_objLstFolders = value; }
		}

		#endregion
 
		#region Events
		//event -  mailbox
		public event Reader.MailboxFound eGetMailbox;

		//event -  folder
		public event Reader.FolderFound eGetFolder;

		//event -  mail
		public event Reader.MailFound eGetMail;
		
		//event -  attachment
		public event Reader.AttachmentFound eGetAttachment;
		
		//event -  Percentage
		public event Reader.UpdatePercentage eGetPercentage;
		
		//event -  FolderItemsCompletion
		public event Reader.FolderItemsCompletion eFolderItemsCompletion;
		#endregion
		
		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="p_strkey">product key</param>
		/// <exception>
		/// ArgumentNullException
		/// </exception>
		/// <exception>
		/// Exception
		/// </exception>
		public MailAnalyser( string p_strkey )
		{
			// A missing or empty key throws ArgumentNullException; any key other than the expected
			// literal throws a bare Exception. Both checks come before any field is set up.
			if ( p_strkey == null || p_strkey == "" )
			{
				throw new ArgumentNullException(p_strkey);
			}
			else if(!p_strkey.Equals("{PRODUCT-KEY-PLACEHOLDER}"))
			{
				throw new System.Exception();
			}
			// Must run before any validity check, because IsValidExtentionFile compares against
			// this list.
			GetListOfInvalidExtentions();
			m_uiSuccessAttachmentCnt = 0;
			m_uiSuccessMailCnt = 0;
			m_bStopProcess = false;
			// A new GUID per instance, so mail IDs and EML names from two readers do not collide.
			m_ReaderGuid = Guid.NewGuid();
			m_objHelperClass = new HelperClass();
			//mail container
			m_objAllMails = new Hashtable();
			//mail queue to be written in home folder
			m_objQMailObjToWrite = Queue.Synchronized( new Queue() );
			// Empty lists mean single-file mode for the mail ID format, the percentage logic and
			// SaveEMLFile's source lookup; only folder validation fills them.
			LstFiles = new ArrayList();
			LstFolders = new ArrayList();
			this.FoldrPathToIDMap = new Dictionary<string, Folder>();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="p_objDeSerialiseParams">
		/// object DESerialization
		/// </param>
		/// <param name="p_strkey">product key</param>
		/// <exception>
		/// ArgumentNullException
		/// </exception>
		/// <exception>
		/// Exception
		/// </exception>
		public MailAnalyser( DeSerialiseParams p_objDeSerialiseParams ,string p_strkey)
		{
			// Same key rules as the other constructors.
			if ( p_strkey == null || p_strkey == "" )
			{
				throw new ArgumentNullException(p_strkey);
			}
			else if(!p_strkey.Equals("{PRODUCT-KEY-PLACEHOLDER}"))
			{
				throw new System.Exception();
			}
			GetListOfInvalidExtentions();
			m_bStopProcess = false;
			m_uiSuccessAttachmentCnt = 0;
			m_uiSuccessMailCnt = 0;
			// The helper is created before the paths below are handed to it and before DeSerialize
			// logs through it.
			m_objHelperClass = new HelperClass();

			// Paths in the parameters are used only when the file or directory exists now;
			// otherwise DeSerialize falls back to the paths stored in the stream.
			if( p_objDeSerialiseParams.m_strSourcePath != null && p_objDeSerialiseParams.m_strSourcePath != "" && File.Exists(p_objDeSerialiseParams.m_strSourcePath) == true )
			{
				m_objHelperClass.SetSourceFilePath( ref p_objDeSerialiseParams.m_strSourcePath );
			}

			if( p_objDeSerialiseParams.m_strDestinationPath != null && p_objDeSerialiseParams.m_strDestinationPath != "" && Directory.Exists(p_objDeSerialiseParams.m_strDestinationPath) == true )
			{
				m_objHelperClass.SetDestinationFilePath( ref p_objDeSerialiseParams.m_strDestinationPath );
			}

			// Restores the mail index, reader GUID, mailbox, folder and file and folder lists.
			// Failures are logged inside and leave the fields that were not reached unset.
			DeSerialize( p_objDeSerialiseParams );
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="p_strSourcePath">Source Folder Path</param>
		/// <param name="p_strDestFolderPath">Destination Folder Path</param>
		/// <param name="p_strkey">product key</param>
		/// <exception>
		/// ArgumentNullException
		/// </exception>
		/// <exception>
		/// Exception
		/// </exception>
		public MailAnalyser(string p_strSourcePath, string p_strDestFolderPath, string p_strkey)
		{
			// Filled and thrown only when the source is neither an acceptable file nor an existing
			// directory.
			ExceptionHolder objExceptionHolder = null;
			if ( p_strkey == null || p_strkey == "" )
			{
				throw new ArgumentNullException(p_strkey);
			}
			else if(!p_strkey.Equals("{PRODUCT-KEY-PLACEHOLDER}"))
			{
				throw new System.Exception();
			}
			GetListOfInvalidExtentions();
			m_uiSuccessAttachmentCnt = 0;
			m_uiSuccessMailCnt = 0;
			m_bStopProcess = false;
			m_ReaderGuid = Guid.NewGuid();
			m_objHelperClass = new HelperClass();

			// The root path is kept both here and in the helper; the helper's copy is later
			// switched per file while this one stays fixed.
			m_strSrcFilePath = p_strSourcePath;
			this.m_strDestFolderPath = p_strDestFolderPath;
			m_objHelperClass.SetSourceFilePath( ref p_strSourcePath );
			m_objHelperClass.SetDestinationFilePath( ref p_strDestFolderPath );

			//mail container
			m_objAllMails = new Hashtable();

			//mail queue to be written in home folder
			m_objQMailObjToWrite = Queue.Synchronized( new Queue() );
			LstFiles = new ArrayList();
			LstFolders = new ArrayList();
			FoldrPathToIDMap = new Dictionary<string, Folder>();
			// A directory passes through Directory.Exists, since IsValidFile fails on it. A file
			// passes only if its extension is not excluded and its first bytes pass
			// IsMBOXMarkerFound; anything else throws ExceptionHolder carrying a message for the
			// user.
			if(!IsValidFile(p_strSourcePath) && !Directory.Exists(p_strSourcePath))
			{
				objExceptionHolder = new ExceptionHolder();
				objExceptionHolder.ERROR_MESSAGE = "Please select the valid file.";
				objExceptionHolder.READER_NAME = ExceptionHolder.READER_NAME_HOLDER.MBoxConverter;   
				throw objExceptionHolder;
			}
		}


		/// <summary>
		/// Called at the start of each retrieval request, so the count a public method returns
		/// covers that request only.
		/// </summary>
		private void ResetCountVariables()
		{
			m_uiSuccessAttachmentCnt = 0;
			m_uiSuccessMailCnt = 0;
		}
		
		
		/// <summary>
		/// To get file extentions that need to be examined
		/// </summary>
		private void GetListOfInvalidExtentions()
		{
			try
			{
				
				// Entries are lower case because IsValidExtentionFile lower-cases the extension
				// before comparing. Each constructor calls this once, so each instance holds the
				// five entries once.
				if(m_objListOfInvalideFileExtention!=null)
				{
					m_objListOfInvalideFileExtention.Add(".eml");
					m_objListOfInvalideFileExtention.Add(".msg");
					m_objListOfInvalideFileExtention.Add(".pdf");
					m_objListOfInvalideFileExtention.Add(".rar");
					m_objListOfInvalideFileExtention.Add(".exe");
				}
			}
			catch (Exception)
			{
			}			 			
		}


		
		/// <summary>
		/// To check if the file is valid or not.
		/// </summary>
		/// <param name="p_strSourceFile"> Complete file path </param>
		/// <returns>bool</returns>
		private bool IsValidFile (string p_strSourceFile)
		{
			// Reads at most the first 15 bytes and checks them at index 0. IsMBOXMarkerFound reads
			// up to index 12, so 15 bytes cover its tests; a missing file, a directory, or a file
			// too short for a test throws, and the catch turns that into false.
			bool bIsValidFile = false;
			try
			{
				if( IsValidExtentionFile( p_strSourceFile ) == true )
				{
					
					// The extension gate runs first, so excluded types are never opened.
					FileStream objFileStream = new FileStream(p_strSourceFile,FileMode.Open,FileAccess.Read);
					BinaryReader objBinaryReader = new BinaryReader( objFileStream );
					byte[] bytMailData = objBinaryReader.ReadBytes( 15 );
					objBinaryReader.Close();
					int iIndex = 0;
					bIsValidFile = IsMBOXMarkerFound( ref bytMailData , ref iIndex );
				}
			}
			catch (Exception)
			{
			}
			return bIsValidFile;
		}


		/// <summary>
		/// To check if the folder is valid or not. 
		/// </summary>
		/// <param name="p_strPath">folder path</param>
		/// <returns>bool</returns>
		private bool IsValidFolder( string p_strPath )
		{
			// Returns false at once when a stop is pending. Otherwise ValidateFolder walks the
			// tree and fills LstFiles as a side effect, which Scan and QuickScan depend on when
			// they test LstFiles.Count right after this call.
			bool bValidFolder = false;
			try
			{
				if( m_bStopProcess == true )
				{
					return false;
				}
				if ( string.IsNullOrEmpty( p_strPath ) == false && Directory.Exists( p_strPath ) )
				{
					bValidFolder = ValidateFolder( p_strPath );
				}
			}
			catch(Exception)
			{
			}
			return bValidFolder;
		}
		/// <summary>
		/// Replaces every character Path.GetInvalidFileNameChars reports with '_' and cuts the
		/// result to 250 characters; for example "a/b" becomes "a_b". Used for display names only;
		/// the real path is kept separately.
		/// </summary>
		internal string RemoveInvalidChars(string filename)
        {
            string initial = filename;
            foreach (char character in System.IO.Path.GetInvalidFileNameChars())
            {
                initial = initial.Replace(character, '_');
            }
            if(initial.Length > 250)
            {
                initial = initial.Substring(0, 250);
            }
            return initial;
        } 
		/// <summary>
		/// To raise the mailbox and folder events for every validated file. 
		/// </summary>
		/// <returns>bool</returns>
		private bool IterateFolder()
		{
			// Flat layout used by QuickScan when the hierarchy is not kept: every existing file in
			// LstFiles becomes its own mailbox holding one folder whose parent is that mailbox.
			// Missing files are skipped; the result is false only if an exception ends the loop.
			bool bFolder = false;
			FolderInfo objFolder = null;
			try
			{
				foreach (string strPath in LstFiles)
				{
					if(File.Exists(strPath))
					{
						// Set before RaiseMailBoxFoundEvent, which takes the mailbox name from the
						// helper rather than from its argument, so the name comes from this file.
						m_objHelperClass.m_strSourceFilePath = strPath;
						RaiseMailBoxFoundEvent( strPath );
						objFolder = new FolderInfo();
						
						// Folder IDs are GUID strings with the hyphens removed, 32 hex characters.
						objFolder.Id = System.Guid.NewGuid().ToString().Replace("-",string.Empty);
						// The display name is sanitized, while Path keeps the real file path for
						// later reads and for FoldrPathToIDMap.
						objFolder.Name = RemoveInvalidChars(Path.GetFileName(strPath));
						objFolder.Path = strPath;
						objFolder.ParentId = m_objMailbox.m_objMailboxID.m_strMailboxID;
						LstFolders.Add(objFolder);
						RaiseFolderFoundEvent(objFolder);
						objFolder = null;
					}
				}
				bFolder = true;
			}
			catch(Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message+"\n"+ae.StackTrace);
			}
			return bFolder;
		}

		/// <summary>
		/// To search for validated folder and it's files. 
		/// </summary>
		/// <param name="p_strPath">folder path</param>
		/// <returns>bool</returns>
		private bool IterateFolder(string p_strPath , string p_strParentId )
		{
			// Hierarchical layout: files directly in p_strPath that ValidateFolder accepted become
			// folders under p_strParentId, then each subdirectory becomes a folder too and is
			// walked with its own ID as parent, whether or not it holds mail files. A full walk
			// returns true; a stop returns bFolder as it stands, false until a subdirectory walk
			// has finished.
			bool bFolder = false;
			bool vbresult = true;

			bool bFileAdded = false;
			FolderInfo objFolder = null;
			FolderInfo objSubFolder = null;

			// With an empty list no file matches, and only directory folders are emitted.
			if ( LstFiles == null )
			{
				LstFiles = new ArrayList();
			}
			if( (p_strPath != null) && (p_strPath != "") )
			{
				foreach( string strFile in Directory.GetFiles( p_strPath ) )
				{
					try
					{
						if(m_bStopProcess == true)
						{
							return bFolder;
						}
						// Only files accepted earlier by ValidateFolder are listed. Contains
						// compares path strings exactly; both sides come from Directory.GetFiles
						// on the same directories, so the strings agree.
						if( LstFiles.Contains ( strFile ) )
						{
							if ( !(bFileAdded) )
							{
								bFileAdded = true;
							}
							objFolder = new FolderInfo();
						
							objFolder.Id = System.Guid.NewGuid().ToString().Replace("-",string.Empty);
							objFolder.Name = RemoveInvalidChars( Path.GetFileName( strFile ) );
							objFolder.Path = strFile;
							objFolder.ParentId = p_strParentId;
						
							LstFolders.Add(objFolder);
							RaiseFolderFoundEvent(objFolder);
							objFolder = null;
						}
					}
					catch
					{
					}
				}
			}
			// Subdirectories are handled after the files, so a parent folder's event always
			// precedes those of its children.
			if( Directory.GetDirectories( p_strPath ).Length > 0 )
			{
				foreach( string strSubFolders in Directory.GetDirectories( p_strPath ) )
				{
					if(m_bStopProcess == true)
					{
						return bFolder;
					}
					objSubFolder = new FolderInfo();
				
					objSubFolder.Id = System.Guid.NewGuid().ToString().Replace("-",string.Empty);
					objSubFolder.Name = RemoveInvalidChars(Path.GetFileName(strSubFolders));
					objSubFolder.Path = strSubFolders;
					objSubFolder.ParentId = p_strParentId;
					LstFolders.Add(objSubFolder);
					
					RaiseFolderFoundEvent( objSubFolder );
					if ( objSubFolder != null )
					{
						bFolder = IterateFolder(strSubFolders , objSubFolder.Id);
					}
					else
					{
						bFolder = IterateFolder(strSubFolders , p_strParentId);
					}
				}
			}
			bFolder = vbresult;
			return bFolder;
		}

		/// <summary>
		/// To search for validated folder and it's files. 
		/// </summary>
		/// <param name="p_strPath">folder path</param>
		/// <returns>bool</returns>
		private bool ValidateFolder( string p_strPath )
		{
			// Depth-first walk that appends to LstFiles every file whose first 15 bytes pass
			// IsMBOXMarkerFound, the files of a directory before those of its subdirectories.
			// Unlike IsValidFile it applies no extension filter. Unreadable files and directories
			// are skipped by the catches; a stop seen by a loop returns false, otherwise the
			// result is true.
			bool bFolder = false;
			bool bFileAdded = false;
			try
			{
				if ( LstFiles == null )
				{
					LstFiles = new ArrayList();
				}
				try
				{
					if( (p_strPath != null) && (p_strPath != "") )
					{
						foreach( string strFile in Directory.GetFiles( p_strPath ) )
						{
							try
							{
								if(m_bStopProcess == true)
								{
									return false;
								}
								// Opens each file read-only and takes at most 15 bytes; closing
								// the BinaryReader also closes the stream under it.
								FileStream objFileStream = new FileStream( strFile, FileMode.Open, FileAccess.Read );
								BinaryReader objBinaryReader = new BinaryReader( objFileStream );
								byte[] bytMailData = objBinaryReader.ReadBytes( 15 );
								objBinaryReader.Close();
								int iIndex = 0;
								// Index 0 sends the check into its branch without look-behind: the
								// marker or pattern must sit at the very start of the file.
								bFileAdded = IsMBOXMarkerFound( ref bytMailData , ref iIndex );
								if( bFileAdded == true )
								{
									LstFiles.Add( strFile );
								}
								objFileStream = null;
								objBinaryReader = null;
								bytMailData = null;
							}
							catch 
							{
							}
						}
					}
				}
				catch (Exception)
				{
				}

				try
				{
					if( Directory.GetDirectories( p_strPath ).Length > 0 )
					{
						foreach( string strSubFolders in Directory.GetDirectories( p_strPath ) )
						{
							if(m_bStopProcess == true)
							{
								return false;
							}
							// The result of the subdirectory walk is overwritten below; only the
							// stop checks can make this method return false.
							bFolder = ValidateFolder( strSubFolders );
						}
					}
				}
				catch (Exception)
				{
				}
				bFolder = true;
			}
			catch (Exception)
			{
			}
			return bFolder;
		}

		/// <summary>
		///To check if the file is valid or not on the basis of extention.
		/// </summary>
		/// <param name="p_strSourceFile">source file path</param>
		/// <returns>bool</returns>
		private bool IsValidExtentionFile ( string p_strSourceFile )
		{
			// The extension is lower-cased before the lookup, so "box.PDF" gives ".pdf" and is
			// rejected, while a name with no extension is accepted. Any exception falls through to
			// true.
			bool bIsValid = true;
			string Extension="";
			try
			{
				Extension = Path.GetExtension(p_strSourceFile).ToLower();
				if (m_objListOfInvalideFileExtention.Contains(Extension))
				{
					bIsValid = false;
				}
			}
			catch (Exception)
			{				
			}
			return bIsValid;
		}
		

		/// <summary>
		/// To call the SYSOpen Function in the MBOX dll and open the file.
		/// </summary>
		/// <param name="p_strSourceFile">source file path</param>
		/// <param name="p_strDestinationFilePath">destination file path</param>
		/// <returns>bool</returns>
		private bool SysOpen (string p_strSourceFile ,string p_strDestinationFilePath )
		{
			// Opens the source through the helper, then accepts the destination only if it names
			// an existing directory and hands it to the helper. The source is opened before the
			// destination is checked; an empty or missing destination returns false, and
			// exceptions are logged and give false.
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> SysOpen()");

			try
			{
				m_objHelperClass.OpenFile(ref p_strSourceFile);

				if (p_strDestinationFilePath == null || p_strDestinationFilePath == "")
				{
					m_objHelperClass.m_objLogFile.Info("Destination Folder Path does not Exists!!!");
					return false;
				}
				else
				{
					if (Directory.Exists(p_strDestinationFilePath))
					{
						m_objHelperClass.SetDestinationFilePath(ref p_strDestinationFilePath);
					}
					else
					{
						return false;
					}
				}
				return true;
			}
			catch (Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
				return false;
			}
		}
		

		/// <summary>
		/// To call the SYSClose Function in the MBOX dll
		/// </summary>
		/// <returns>bool</returns>
		private bool SysClose ()
		{
			// Returns the helper's close result; an exception is logged and reported as false.
			bool result = false;
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> SYSCloseFile()");
			try
			{
				result = m_objHelperClass.CloseFile();
			}
			catch(Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
				result =  false;
			}
			return result;
		}
		

		/// <summary>
		/// To check for the Message-ID tag in mail header
		/// </summary>
		/// <param name="p_bstrMailData">mail data</param>
		/// <param name="p_iIndex">index</param>
		/// <returns>bool</returns>
		private bool IsMessageIDMarkerFound ( ref byte[] p_bytMailData ,ref int p_iIndex )
		{
			// Tests whether the bytes at p_iIndex begin the header named in the summary, each
			// letter accepted in upper or lower case and the hyphen and colon exactly. From index
			// 2 on, the byte before must be a line break (10 or 13), so the name in the middle of
			// a line does not count. The caller must leave at least 11 bytes from p_iIndex.
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> IsMessageIDMarkerFound()");

			// p_iIndex - 1 > 0 holds only from index 2, so index 1 is treated like index 0: no
			// look-behind, even though a byte precedes it.
			if ( p_iIndex - 1 > 0 )
			{
				if ( ( p_bytMailData[p_iIndex-1] == 10 ) || ( p_bytMailData[p_iIndex-1] == 13 ) )
				{
					if ( ( p_bytMailData[p_iIndex] == 109 ) || ( p_bytMailData[p_iIndex] == 77 ) )
					{
						if ( ( p_bytMailData[p_iIndex+1] == 101 ) || ( p_bytMailData[p_iIndex+1] == 69 ) )
						{
							if ( ( p_bytMailData[p_iIndex+2] == 115 ) || ( p_bytMailData[p_iIndex+2] == 83 ) )
							{
								if ( ( p_bytMailData[p_iIndex+3] == 115 ) || ( p_bytMailData[p_iIndex+3] == 83 ) )
								{
									if ( ( p_bytMailData[p_iIndex+4] == 97 ) || ( p_bytMailData[p_iIndex+4] == 65 ) )
									{
										if ( ( p_bytMailData[p_iIndex+5] == 103 ) || ( p_bytMailData[p_iIndex+5] == 71 ) )
										{
											if ( ( p_bytMailData[p_iIndex+6] == 101 ) || ( p_bytMailData[p_iIndex+6] == 69 ) )
											{
												if ( ( p_bytMailData[p_iIndex+7] == 45 ) )
												{
													if ( ( p_bytMailData[p_iIndex+8] == 105 ) || ( p_bytMailData[p_iIndex+8] == 73 ))
													{
														if ( ( p_bytMailData[p_iIndex+9] == 100 ) || ( p_bytMailData[p_iIndex+9] == 68 ) )
														{
															if ( ( p_bytMailData[p_iIndex+10] == 58 ) )
															{
																return true;
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// Regardless of the preceding byte, a fixed five-byte prefix at p_iIndex also
				// counts as a match; IsMBOXStartMarkerFound accepts the same prefix, so such lines
				// both open and confirm mails.
				if ( ( p_bytMailData[p_iIndex] == 88 ) && ( p_bytMailData[p_iIndex+1] == 45 ) && ( p_bytMailData[p_iIndex+2] == 71 ) && ( p_bytMailData[p_iIndex+3] == 77 ) && ( p_bytMailData[p_iIndex+4] == 45 ) )
				{
					return true;
				}
				return false;
			}
			else
			{
				if ( ( p_bytMailData[p_iIndex] == 109 ) || ( p_bytMailData[p_iIndex] == 77 ) ) 
				{
					if ( ( p_bytMailData[p_iIndex+1] == 101 ) || ( p_bytMailData[p_iIndex+1] == 69 ) )
					{
						if ( ( p_bytMailData[p_iIndex+2] == 115 ) || ( p_bytMailData[p_iIndex+2] == 83 ) )
						{
							if ( ( p_bytMailData[p_iIndex+3] == 115 ) || ( p_bytMailData[p_iIndex+3] == 83 ) )
							{
								if ( ( p_bytMailData[p_iIndex+4] == 97 ) || ( p_bytMailData[p_iIndex+4] == 65 ) )
								{
									if ( ( p_bytMailData[p_iIndex+5] == 103 ) || ( p_bytMailData[p_iIndex+5] == 71 ) )
									{
										if ( ( p_bytMailData[p_iIndex+6] == 101 ) || ( p_bytMailData[p_iIndex+6] == 69 ) )
										{
											if ( ( p_bytMailData[p_iIndex+7] == 45 ) )
											{
												if ( ( p_bytMailData[p_iIndex+8] == 105 ) || ( p_bytMailData[p_iIndex+8] == 73 ))
												{
													if ( ( p_bytMailData[p_iIndex+9] == 100 ) || ( p_bytMailData[p_iIndex+9] == 68 ) )
													{
														if ( ( p_bytMailData[p_iIndex+10] == 58 ) )
														{
															return true;
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// To check for the MIME-Version tag within the mail.
		/// </summary>
		/// <param name="p_bstrMailData">mail contents</param>
		/// <param name="p_iIndex">index</param>
		/// <returns>bool</returns>
		private bool IsMIMEMarkerFound( ref byte[] p_bytMailData ,ref int p_iIndex )
		{
			// Same scheme as IsMessageIDMarkerFound for the header named in the summary, 13 bytes
			// long, so the caller must keep p_iIndex + 12 inside the array. Here look-behind
			// starts at index 1 (p_iIndex - 1 >= 0), so only index 0 matches without a preceding
			// line break.
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> IsMIMEMarkerFound()");

			if ( p_iIndex - 1 >= 0 )
			{
				if ( ( p_bytMailData[p_iIndex-1] == 10 ) || ( p_bytMailData[p_iIndex-1] == 13 ) )
				{
					if ( ( p_bytMailData[p_iIndex] == 77 ) || ( p_bytMailData[p_iIndex] == 109 ) )
					{
						if ( ( p_bytMailData[p_iIndex+1] == 73 ) || ( p_bytMailData[p_iIndex+1] == 105 ) )
						{
							if ( ( p_bytMailData[p_iIndex+2] == 77 ) || ( p_bytMailData[p_iIndex+2] == 109 ) )
							{
								if ( ( p_bytMailData[p_iIndex+3] == 69 ) || ( p_bytMailData[p_iIndex+3] == 101 ) )
								{
									if ( ( p_bytMailData[p_iIndex+4] == 45 ) )
									{
										if ( ( p_bytMailData[p_iIndex+5] == 86 ) || ( p_bytMailData[p_iIndex+5] == 118 ) )
										{
											if ( ( p_bytMailData[p_iIndex+6] == 69 ) || ( p_bytMailData[p_iIndex+6] == 101 ) )
											{
												if ( ( p_bytMailData[p_iIndex+7] == 82 ) || ( p_bytMailData[p_iIndex+7] == 114 ) )
												{
													if ( ( p_bytMailData[p_iIndex+8] == 83 ) || ( p_bytMailData[p_iIndex+8] == 115 ) )
													{
														if ( ( p_bytMailData[p_iIndex+9] == 73 ) || ( p_bytMailData[p_iIndex+9] == 105 ) )
														{
															if ( ( p_bytMailData[p_iIndex+10] == 79 ) || ( p_bytMailData[p_iIndex+10] == 111 ) )
															{
																if ( ( p_bytMailData[p_iIndex+11] == 78 ) || ( p_bytMailData[p_iIndex+11] == 110 ) )
																{
																	if ( ( p_bytMailData[p_iIndex+12] == 58 ) )
																	{
																		return true;
																	}
																}
															}
														}
													}
												}  
											}
										}
									}
								}
							}
						}
					}
				}
				return false;
			}
			else
			{
				if ( ( p_bytMailData[p_iIndex] == 77 ) || ( p_bytMailData[p_iIndex] == 109 ) )
				{
					if ( ( p_bytMailData[p_iIndex+1] == 73 ) || ( p_bytMailData[p_iIndex+1] == 105 ) )
					{
						if ( ( p_bytMailData[p_iIndex+2] == 77 ) || ( p_bytMailData[p_iIndex+2] == 109 ) )
						{
							if ( ( p_bytMailData[p_iIndex+3] == 69 ) || ( p_bytMailData[p_iIndex+3] == 101 ) )
							{
								if ( ( p_bytMailData[p_iIndex+4] == 45 ) )
								{
									if ( ( p_bytMailData[p_iIndex+5] == 86 ) || ( p_bytMailData[p_iIndex+5] == 118 ) )
									{
										if ( ( p_bytMailData[p_iIndex+6] == 69 ) || ( p_bytMailData[p_iIndex+6] == 101 ) )
										{
											if ( ( p_bytMailData[p_iIndex+7] == 82 ) || ( p_bytMailData[p_iIndex+7] == 114 ) )
											{
												if ( ( p_bytMailData[p_iIndex+8] == 83 ) || ( p_bytMailData[p_iIndex+8] == 115 ) )
												{
													if ( ( p_bytMailData[p_iIndex+9] == 73 ) || ( p_bytMailData[p_iIndex+9] == 105 ) )
													{
														if ( ( p_bytMailData[p_iIndex+10] == 79 ) || ( p_bytMailData[p_iIndex+10] == 111 ) )
														{
															if ( ( p_bytMailData[p_iIndex+11] == 78 ) || ( p_bytMailData[p_iIndex+11] == 110 ) )
															{
																if ( ( p_bytMailData[p_iIndex+12] == 58 ) )
																{
																	return true;
																}
															}
														}
													}
												}  
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Start-of-mail test used while a file is not flagged as mbox. From index 2 both preceding
		/// bytes must be CR or LF, so the five-byte marker qualifies after "\r\n" or "\n\n" but not
		/// after a single "\n" preceded by text. At index 0 or 1 the marker alone matches, or
		/// isValidEmlxMail's fixed-offset test.
		/// </summary>
		private bool IsStartMailMarkerFound( ref byte [] p_bytMailData,ref  int p_iIndex )
		{
			if ( p_iIndex - 2 >= 0 )
			{
				if ( ( p_bytMailData[ p_iIndex - 2 ] == 10 ) || ( p_bytMailData[p_iIndex - 2] == 13 ) )
				{
					if ( ( p_bytMailData[p_iIndex - 1] == 10 ) || ( p_bytMailData[p_iIndex - 1] == 13 ) )
					{
						if ( ( p_bytMailData[p_iIndex] == 70 )  && ( p_bytMailData[p_iIndex+1] == 114 ) && ( p_bytMailData[p_iIndex+2] == 111 ) && ( p_bytMailData[p_iIndex+3] == 109 ) && ( p_bytMailData[p_iIndex+4] == 32 ) )
						{
							return true;
						}
					}
				}
				return false;
			}
			else
			{
				if ( ( p_bytMailData[p_iIndex] == 70 )  && ( p_bytMailData[p_iIndex+1] == 114 ) && ( p_bytMailData[p_iIndex+2] == 111 ) && ( p_bytMailData[p_iIndex+3] == 109 ) && ( p_bytMailData[p_iIndex+4] == 32 ) )
				{
					return true;
				}
				if ( isValidEmlxMail( ref p_bytMailData , ref p_iIndex ) )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Looser start test used once a file is known to begin with the marker: from index 2 a
		/// single CR or LF before the five-byte marker is enough, and the prefix also accepted by
		/// IsMessageIDMarkerFound matches without look-behind. At index 0 or 1 it accepts the
		/// marker or anything isValidEmlx accepts.
		/// </summary>
		private bool IsMBOXStartMarkerFound( ref byte [] p_bytMailData,ref  int p_iIndex )
		{
			if ( p_iIndex - 2 >= 0 )
			{
				if ( ( p_bytMailData[p_iIndex - 1] == 10 ) || ( p_bytMailData[p_iIndex - 1] == 13 ) )
				{
					if ( ( p_bytMailData[p_iIndex] == 70 )  && ( p_bytMailData[p_iIndex+1] == 114 ) && ( p_bytMailData[p_iIndex+2] == 111 ) && ( p_bytMailData[p_iIndex+3] == 109 ) && ( p_bytMailData[p_iIndex+4] == 32 ) )
					{
						return true;
					}
				}
				if ( ( p_bytMailData[p_iIndex] == 88 ) && ( p_bytMailData[p_iIndex+1] == 45 ) && ( p_bytMailData[p_iIndex+2] == 71 ) && ( p_bytMailData[p_iIndex+3] == 77 ) && ( p_bytMailData[p_iIndex+4] == 45 ) )
				{
					return true;
				}
				return false;
			}
			else
			{
				if ( ( p_bytMailData[p_iIndex] == 70 )  && ( p_bytMailData[p_iIndex+1] == 114 ) && ( p_bytMailData[p_iIndex+2] == 111 ) && ( p_bytMailData[p_iIndex+3] == 109 ) && ( p_bytMailData[p_iIndex+4] == 32 ) )
				{
					return true;
				}
				if ( isValidEmlx( ref p_bytMailData , ref p_iIndex ) )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// File-level check on the first bytes of a candidate file. Its callers pass index 0, which
		/// takes the second branch: the marker at the very start, or one of the fixed patterns
		/// isValidEmlx looks for near the start.
		/// </summary>
		private bool IsMBOXMarkerFound( ref byte [] p_bytMailData,ref  int p_iIndex )
		{
			if ( p_iIndex - 2 >= 0 )
			{
				if ( ( p_bytMailData[p_iIndex - 1] == 10 ) || ( p_bytMailData[p_iIndex - 1] == 13 ) )
				{
					if ( ( p_bytMailData[p_iIndex] == 70 )  && ( p_bytMailData[p_iIndex+1] == 114 ) && ( p_bytMailData[p_iIndex+2] == 111 ) && ( p_bytMailData[p_iIndex+3] == 109 ) && ( p_bytMailData[p_iIndex+4] == 32 ) )
					{
						return true;
					}
				}
				if ( isValidEmlx( ref p_bytMailData , ref p_iIndex ) )
				{
					return true;
				}
				return false;
			}
			else
			{
				if ( ( p_bytMailData[p_iIndex] == 70 )  && ( p_bytMailData[p_iIndex+1] == 114 ) && ( p_bytMailData[p_iIndex+2] == 111 ) && ( p_bytMailData[p_iIndex+3] == 109 ) && ( p_bytMailData[p_iIndex+4] == 32 ) )
				{
					return true;
				}
				if ( isValidEmlx( ref p_bytMailData , ref p_iIndex ) )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// IsStartMailMarkerFound calls this only with an index below 2, where it matches a fixed
		/// six-byte sequence at p_iIndex + 3 to p_iIndex + 8; the caller must leave nine bytes.
		/// </summary>
		private bool isValidEmlxMail( ref byte [] p_bytMailData,ref  int p_iIndex )
		{
			if ( p_iIndex - 2 >= 0 )
			{
				if ( ( p_bytMailData[p_iIndex - 1] == 10 ) || ( p_bytMailData[p_iIndex - 1] == 13 ) )
				{
					if ( ( p_bytMailData[p_iIndex] == 70 )  && ( p_bytMailData[p_iIndex+1] == 114 ) && ( p_bytMailData[p_iIndex+2] == 111 ) && ( p_bytMailData[p_iIndex+3] == 109 ) && ( p_bytMailData[p_iIndex+4] == 32 ) )
					{
						return true;
					}
				}
				return false;
			}
			else
			{
				if ( ( p_bytMailData[p_iIndex+3] == 82 )  && ( p_bytMailData[p_iIndex+4] == 101 ) && ( p_bytMailData[p_iIndex+5] == 116 ) && ( p_bytMailData[p_iIndex+6] == 117 ) && ( p_bytMailData[p_iIndex+7] == 114 ) && ( p_bytMailData[p_iIndex+8] == 110 ) )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// At index 0 or 1 it accepts, in this order, the marker at p_iIndex, a seven-byte sequence
		/// at p_iIndex, a six-byte sequence 4 or 7 bytes further on, or the seven-byte sequence 5
		/// or 6 bytes further on, reading up to p_iIndex + 12. From index 2 only a line break
		/// followed by the marker matches.
		/// </summary>
		private bool isValidEmlx ( ref byte [] p_bytMailData , ref int p_iIndex )
		{
			if ( p_iIndex - 2 >= 0 )
			{
				if ( ( p_bytMailData[p_iIndex - 1] == 10 ) || ( p_bytMailData[p_iIndex - 1] == 13 ) )
				{
					if ( ( p_bytMailData[p_iIndex] == 70 )  && ( p_bytMailData[p_iIndex+1] == 114 ) && ( p_bytMailData[p_iIndex+2] == 111 ) && ( p_bytMailData[p_iIndex+3] == 109 ) && ( p_bytMailData[p_iIndex+4] == 32 ) )
					{
						return true;
					}
				}
				return false;
			}
			else
			{
				if ( ( p_bytMailData[p_iIndex] == 70 )  && ( p_bytMailData[p_iIndex+1] == 114 ) && ( p_bytMailData[p_iIndex+2] == 111 ) && ( p_bytMailData[p_iIndex+3] == 109 ) && ( p_bytMailData[p_iIndex+4] == 32 ) )
				{
					return true;
				}
				if ( ( p_bytMailData[p_iIndex] == 82 )  && ( p_bytMailData[p_iIndex+1] == 101 ) && ( p_bytMailData[p_iIndex+2] == 116 ) && ( p_bytMailData[p_iIndex+3] == 117 ) && ( p_bytMailData[p_iIndex+4] == 114 ) && ( p_bytMailData[p_iIndex+5] == 110 ) && ( p_bytMailData[p_iIndex+6] == 45 ) )
				{
					return true;
				}
				else if ( ( p_bytMailData[p_iIndex+4] == 70 )  && ( p_bytMailData[p_iIndex+5] == 114 ) && ( p_bytMailData[p_iIndex+6] == 111 ) && ( p_bytMailData[p_iIndex+7] == 109 ) && ( p_bytMailData[p_iIndex+8] == 58 ) && ( p_bytMailData[p_iIndex+9] == 32 ) )
				{
					return true;
				}
				else if ( ( p_bytMailData[p_iIndex+7] == 70 )  && ( p_bytMailData[p_iIndex+8] == 114 ) && ( p_bytMailData[p_iIndex+9] == 111 ) && ( p_bytMailData[p_iIndex+10] == 109 ) && ( p_bytMailData[p_iIndex+11] == 58 ) && ( p_bytMailData[p_iIndex+12] == 32 ) )
				{
					return true;
				}
				else if( ( p_bytMailData[p_iIndex + 5] == 82 ) && ( p_bytMailData[p_iIndex + 6] == 101 ) && ( p_bytMailData[p_iIndex + 7] == 116 ) && ( p_bytMailData[p_iIndex + 8] == 117 ) && ( p_bytMailData[p_iIndex + 9] == 114 ) && ( p_bytMailData[p_iIndex + 10] == 110 ) && ( p_bytMailData[p_iIndex + 11] == 45 ) )
				{
					return true;
				}
				else if( ( p_bytMailData[p_iIndex + 6] == 82 ) && ( p_bytMailData[p_iIndex + 7] == 101 ) && ( p_bytMailData[p_iIndex + 8] == 116 ) && ( p_bytMailData[p_iIndex + 9] == 117 ) && ( p_bytMailData[p_iIndex + 10] == 114 ) && ( p_bytMailData[p_iIndex + 11] == 110 ) && ( p_bytMailData[p_iIndex + 12] == 45 ) )
				{
					return true;
				}

			}
			return false;
		}

		/// <summary>
		/// Confirms that a candidate start marker opens a new mail. It reads forward from
		/// p_startOffset in windows of at most 1 MiB (1048576 bytes) up to p_endOffset and returns
		/// true if a header line accepted by IsMessageIDMarkerFound or IsMIMEMarkerFound appears
		/// before any further start marker, and false if a start marker comes first, nothing is
		/// found, or a read fails.
		/// </summary>
		private bool isValidFrom(CFile p_objFile, long p_startOffset, long p_endOffset)
		{
			bool bresult = false;
			int iChunkSize = 1048576;
			byte[] bytMailData = null;

			try
			{
                while (p_startOffset < p_endOffset)
                {
                    if (p_startOffset + iChunkSize > p_endOffset)
                    {
                        // The last window is shortened to what is left; with 300 bytes left before
                        // p_endOffset exactly 300 bytes are read.
                        iChunkSize = (int)(p_endOffset - p_startOffset);
                    }

                    p_objFile.ReadData(out bytMailData, (ulong)p_startOffset, (uint)iChunkSize);
                    for (int iIndex = 0; iIndex < bytMailData.Length; iIndex++)
                    {
                        // The header tests run before the start tests at each position, so a
                        // position that satisfies both counts as a header.
                        if (IsMessageIDMarkerFound(ref bytMailData, ref iIndex) || IsMIMEMarkerFound(ref bytMailData, ref iIndex))
                        {
                            bresult = true;
                            return bresult;
                        }
                        else if (IsStartMailMarkerFound(ref bytMailData, ref iIndex) || IsMBOXStartMarkerFound(ref bytMailData, ref iIndex))
                        {
                            bresult = false;
                            return bresult;
                        }
                    }
                    // Advances by the window size actually requested, so consecutive windows are
                    // adjacent without overlap.
                    p_startOffset += iChunkSize;
                }
            }
            catch (Exception)
            {
            }
			return bresult;
		}

		/// <summary>
		/// To call the ReadMail function in the MBOX dll and to get the data (raw)
		/// </summary>
		/// <param name="p_bytMailData">complete mail contents (unchanged)</param>
		/// <param name="p_lStartOffset">long</param>
		/// <param name="p_lEndOffset">long</param>
		/// <returns>bool</returns>
		private bool ReadMail ( out byte[] p_bytMailData , ref long p_lStartOffset , ref long p_lEndOffset )
		{
			// Reads the raw bytes from p_lStartOffset up to p_lEndOffset of the helper's current
			// file; for example 100 and 612 give a 512-byte read. A stop request, an unknown size,
			// or a range that is empty, reversed, wholly past the end or negative on both ends
			// returns false without reading.
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> ReadMail()");
			int iSize = -1;
			long lFileSize = -1; 
			p_bytMailData = null;

			try
			{
				lFileSize = m_objHelperClass.GetFileSize();
			}
			catch ( Exception ae )
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
				return false;
			}
			if ( lFileSize < 0 || m_bStopProcess == true )
			{
				return false;
			}
			
			// Both offsets must lie past the end of the file to be rejected here; a range that
			// only runs past the end goes on to the helper.
			if ( lFileSize < p_lStartOffset && lFileSize < p_lEndOffset )
			{
				return false;
			}

			if ( p_lStartOffset < 0 && p_lEndOffset < 0 )
			{
				return false;
			}

			if ( p_lEndOffset <= p_lStartOffset )
			{
				return false;
			}			

			if ( ( p_lEndOffset - p_lStartOffset ) <= 0 )
			{
				return false;
			}
			
			try
			{
				// Convert.ToInt32 throws for a range longer than int.MaxValue bytes, and the catch
				// below turns that into false.
				iSize = Convert.ToInt32( p_lEndOffset - p_lStartOffset );
				if ( m_objHelperClass.ReadData ( ref p_bytMailData , ref p_lStartOffset , ref iSize ) == true )
				{
					m_objHelperClass.m_objLogFile.Info(" Mail Read Successfully!!! ");
					return true; 
				}
				else
				{
					m_objHelperClass.m_objLogFile.Info(" Mail Read Error!!! ");
					return false;
				}
			}
			catch ( Exception ae )
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
				return false;
			}
		}


		/// <summary>
		/// To create the EML file in destination directory.
		/// </summary>
		/// <param name="p_strDstPath">destination folder path</param>
		/// <param name="p_objMailInfo">mail contents</param>
		/// <returns>bool</returns>
		private bool SaveEMLFile( ref string p_strDstPath , ref MboxMailInfo p_objMailInfo )
		{
			// Cuts one mail out of its source file into an EML file under p_strDstPath and stores
			// the full path back into p_objMailInfo.m_strEmlPath. If that path already names an
			// existing file nothing is written and true is returned, so callers that want fresh
			// content delete it first, as ProcessMail and GetAttachment do.
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> SaveEMLFile()");
            
			string  strSrcpath = null;
			CFile objCFile = null;

			if (File.Exists(p_objMailInfo.m_strEmlPath))
				return true;

			// An empty stored EML path means there is no file name to derive, and the mail is
			// refused.
			if (p_objMailInfo.m_strEmlPath != null && p_objMailInfo.m_strEmlPath != "")
			{
				if ( LstFiles != null && LstFiles.Count > 0 )
				{
					// In folder mode the source file is the part of the mail ID before '*':
					// "dir\a.mbox*G_4096" gives "dir\a.mbox". m_objFolder is switched to that
					// file's folder, whose path the caller's header mapping then uses; the path
					// must have been registered in FoldrPathToIDMap.
					strSrcpath = p_objMailInfo.m_objMail_ID.m_strMailID.Substring( 0 , p_objMailInfo.m_objMail_ID.m_strMailID.IndexOf('*') );
					m_objFolder = FoldrPathToIDMap[strSrcpath];
				}
				else
				{
					// In single-file mode the helper's current source path is the only file there
					// is.
					strSrcpath = this.m_objHelperClass.GetSourceFilePath();
				}
			}
			else
			{
				return false;
			}
			
			if ( strSrcpath == null || strSrcpath == "" )
			{
				return false;
			}

			if ( File.Exists ( strSrcpath ) == false )
			{
				return false;
			}

			// A separate CFile is opened for this read and disposed in the finally block below.
			objCFile = new CFile( strSrcpath );
			if ( objCFile.OpenFile() == false )
			{
				return false;
			}

			// The output file name is derived from the stored EML path by the helper; an empty
			// name aborts after releasing the file.
			string strEMLFile = m_objHelperClass.GetNameFromSourceFilePath(ref p_objMailInfo.m_strEmlPath);
			if(string.IsNullOrEmpty(strEMLFile))
			{
				objCFile.Dispose();
				return false;
			}

			byte[] bytMailData = null;
			
			try
			{
				// Reads the whole mail, m_lSize bytes from m_lStartMailOffset, in one call, so the
				// full mail is held in memory while it is written.
				if ( objCFile.ReadData( out bytMailData,(ulong) p_objMailInfo.m_lStartMailOffset, (uint)p_objMailInfo.m_lSize ) )
				{
					using (FileStream objEMLFileStream = new FileStream(p_strDstPath + strEMLFile,FileMode.OpenOrCreate))
					{
						objEMLFileStream.Write(bytMailData,0,bytMailData.Length);
						objEMLFileStream.Close();
					}
					// The stored path is updated only after a successful write, so the next call
					// for this mail finds the file and returns early.
					p_objMailInfo.m_strEmlPath = p_strDstPath + strEMLFile;
				}
				else
				{
					m_objHelperClass.m_objLogFile.Info("Read Error!!!");
					return false;
				}
			}
			catch (Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
				return false;
			}
			finally
			{
				if(objCFile!=null)
					objCFile.Dispose();

				objCFile =null;
				GC.Collect();
			}
			return true;
		}
        /// <summary>
		/// To locate a single mail in the source file during a quick scan and register its information.
		/// </summary>
		/// <returns>bool</returns>
		private bool QuickScan_GetMailInfo( ref string p_strDstPath ,MailID p_objMailID )
		{
			// Locates one mail on demand during a quick scan. The mail ID carries the source path
			// before '*' and the start offset after its last '_'; GUID strings hold hyphens, not
			// underscores. From that offset it looks for the next start marker followed by a
			// header line and records the mail up to the byte before that marker in m_objAllMails;
			// without such a marker the mail runs to the end of the file.
			MboxMailInfo objMailInfo = null;
			CFile objCFile = null;
			long lStartMailOffset=-1;
			long lEndMailOffset = -1;
			long lScanCounter = 0;
			long lMessageIdmarkerIndex = -1;
			long lTempHolder = -1;
			byte[] bytMailData = null;
			int iChunkSize = 1048576;
			long lFileSize = -1; 
			bool bIsFirstMail = false;
			// Starts in the state "a mail start is known", so the first branch below immediately
			// looks for a following start marker.
			bool bIsStartMailOffsetFound = true;
			bool bIsMessageIdFound = false;
			try
			{
				string strFilePath = null;
				if ( LstFiles != null && LstFiles.Count > 0 )
				{
					// In folder mode the helper and m_objFolder are switched to the mail's own
					// file before its size is read.
					strFilePath = p_objMailID.m_strMailID.Substring( 0 , p_objMailID.m_strMailID.IndexOf('*') );
					m_objHelperClass.m_strSourceFilePath = strFilePath;
					m_objFolder = FoldrPathToIDMap[strFilePath];
				}
				else
				{
					strFilePath = this.m_objHelperClass.GetSourceFilePath();
				}
				lFileSize = m_objHelperClass.GetFileSize();
				objCFile = new CFile( m_objHelperClass.GetSourceFilePath() );
				// "...*G_4096" gives 4096; an ID without a numeric tail makes Parse throw, which
				// the catch logs before false is returned.
				lStartMailOffset = Int64.Parse(p_objMailID.m_strMailID.Substring(p_objMailID.m_strMailID.LastIndexOf('_')+1));
				lScanCounter = lStartMailOffset;
				if ( objCFile.OpenFile() == false )
				{
					return false;
				}
				if ( lStartMailOffset >= 0 && lStartMailOffset < lFileSize && lEndMailOffset == -1 )
				{
					if ( bIsStartMailOffsetFound == true )
					{
						lScanCounter = lStartMailOffset;
						bIsMessageIdFound = false;
						bool bIsLoopBreakNeeded = false;
					   // Reads 1 MiB windows back to back; lScanCounter tracks the file offset of
					   // bytMailData[iIndex].
					   while( lScanCounter + 11 <= lFileSize && m_bStopProcess == false && bIsLoopBreakNeeded == false )
						{
							if ( objCFile.ReadData( out bytMailData, (ulong)lScanCounter , (uint)iChunkSize ) == true )
							{
								for ( int iIndex = 0; iIndex < bytMailData.Length; iIndex++ )
								{
									// Stops 12 bytes before the window end because the matchers
									// read up to p_iIndex + 12. The 12 added here move
									// lScanCounter to the window end, where the next read starts.
									if ( iIndex + 12 >= bytMailData.Length || m_bStopProcess == true )
									{
										lScanCounter = lScanCounter + 12;
										break;
									}
									else if ( bIsStartMailOffsetFound == true && bIsMessageIdFound == false )
									{
										// The first marker found is normally the mail's own one at
										// the start offset. It sets the end to start - 1, which
										// the header branch below rejects and turns into a restart
										// at the same offset, so only a later marker can close the
										// mail.
										if ( ( IsStartMailMarkerFound( ref bytMailData , ref iIndex ) == true && bIsFirstMail == false ) || ( IsMBOXStartMarkerFound( ref bytMailData , ref iIndex ) == true && bIsFirstMail == true  ) )
										{
											lMessageIdmarkerIndex = lScanCounter - 1;
											lTempHolder = lMessageIdmarkerIndex + 1;
											bIsStartMailOffsetFound = true;
											bIsMessageIdFound = true;
										}
									}
									else if ( bIsStartMailOffsetFound == true && lMessageIdmarkerIndex > 0 )
									{
										if ( IsMessageIDMarkerFound( ref bytMailData ,ref iIndex ) == true || IsMIMEMarkerFound( ref bytMailData , ref iIndex ) == true )
										{
											bIsStartMailOffsetFound = false;
											bIsMessageIdFound = false;
											// Example: start 4096, own marker consumed, next
											// marker at 9000 and a header at 9050 give end 8999
											// and size 4903.
											if ( lStartMailOffset < lMessageIdmarkerIndex )
											{
												objMailInfo = new MboxMailInfo();
												objMailInfo.m_lStartMailOffset = lStartMailOffset;
												objMailInfo.m_lEndMailOffset = lMessageIdmarkerIndex;
												objMailInfo.m_lSize = lMessageIdmarkerIndex - lStartMailOffset;
												objMailInfo.m_objMail_ID = p_objMailID;
												// The EML path is planned here as destination +
												// reader GUID + new GUID + '_' + start offset +
												// ".eml"; SaveEMLFile writes the file later.
												objMailInfo.m_strEmlPath = m_objHelperClass.m_strDestinationPath + m_ReaderGuid.ToString() + System.Guid.NewGuid().ToString()+'_' + objMailInfo.m_lStartMailOffset.ToString() + ".eml";
												m_objAllMails.Add( p_objMailID.m_strMailID , objMailInfo );
												return true;
											}
											else if( lTempHolder >= 0 )
											{
												bIsStartMailOffsetFound = true;
												lStartMailOffset = lTempHolder;
												lMessageIdmarkerIndex = -1;
												bIsMessageIdFound = false;
											}
											else
											{
												lTempHolder = lMessageIdmarkerIndex = lStartMailOffset = lEndMailOffset = -1;
												bIsMessageIdFound = false;
											}
										}
									}
									lScanCounter++;								
								}
							}
						}
						// No later mail was confirmed, so the mail is taken to run to the end of
						// the file.
						if ( lStartMailOffset < lFileSize && bIsLoopBreakNeeded == false )
						{
							objMailInfo = new MboxMailInfo();
							objMailInfo.m_lStartMailOffset = lStartMailOffset;
							objMailInfo.m_lEndMailOffset = lFileSize;
							objMailInfo.m_lSize = lFileSize - lStartMailOffset;
							objMailInfo.m_objMail_ID = p_objMailID;
							objMailInfo.m_strEmlPath = m_objHelperClass.m_strDestinationPath + m_ReaderGuid.ToString() + System.Guid.NewGuid().ToString()+'_' + objMailInfo.m_lStartMailOffset.ToString() + ".eml";
							m_objAllMails.Add( p_objMailID.m_strMailID , objMailInfo );
							return true;
						}
					}
				}
			}
			catch (Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
			}
			finally
			{
				if ( objCFile != null )
				{
					objCFile.Dispose();
				}
			}
			return false;
		}
		/// <summary>
		/// Forwards an attachment found by the mail manipulator to the attachment event.
		/// </summary>
		private void m_objMailManipulator_eGetAttachment( object p_obj )
		{
			// Forwards attachments found while a mail is mapped to this reader's own
			// eGetAttachment subscribers, if any.
			if(eGetAttachment!=null)
			{
				eGetAttachment(p_obj);
			}
		}
		
		/// <summary>
		/// To raise the folder event for the source file.
		/// </summary>
		/// <returns>bool</returns>
		private bool RaiseFolderFoundEvent()
		{
			// Creates the folder that stands for the whole source file, under m_objMailbox and
			// with a new GUID as ID, so RaiseMailBoxFoundEvent must have run first. In quick scan
			// the folder is also registered in ScannedFolderList, which Scan or QuickScan must
			// have created. Exceptions, including a repeated folder ID, are logged and the method
			// still returns true.
			string strSrcPath = m_objHelperClass.GetSourceFilePath();
			try
			{
				if (strSrcPath == null || strSrcPath == "")
				{
					return false;
				}
				// The existence check applies only in single-file mode, when LstFiles is empty; in
				// folder mode the path is trusted as found by the walk.
				if ( LstFiles != null && LstFiles.Count == 0 )
				{
					if ( File.Exists( strSrcPath ) == false )
					{
						return false;
					}
				}
				string strFolderName = Path.GetFileName(strSrcPath);
				m_objFolder = new Folder();
				m_objFolder.m_objFolderID = new FolderID();
				m_objFolder.m_objFolderID.m_objMailboxId = m_objMailbox.m_objMailboxID;
				m_objFolder.m_objFolderID.m_strFolderID = Guid.NewGuid().ToString();
				m_objFolder.m_strFolderName = strFolderName;
				m_objFolder.m_folderPath = strSrcPath;
				m_objFolder.m_strMailboxName = m_objMailbox.m_strMailboxName;
				m_objFolder.m_FolderType = FolderType.SysGenFldrMailBox;
				m_objFolder.m_parentFolderID = m_objMailbox.m_objMailboxID.m_strMailboxID;
				if ( m_objScanType == TORTEZA.MailExaminerCommon.ScanType.QUICK_SCAN )
				{
					FolderObject objFolderObject = new FolderObject(m_objFolder);
					this.ScannedFolderList.Add(m_objFolder.m_objFolderID.m_strFolderID, objFolderObject);
				}
				if ( this.eGetFolder != null )
				{
					eGetFolder( m_objFolder );
				}
			}
			catch (Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
			}
			return true;
		}

		/// <summary>
		/// To raise the folder event for the source file with the given folder name.
		/// </summary>
		/// <returns>bool</returns>
		private bool RaiseFolderFoundEvent(string p_strFolderName)
		{
			// Same as the parameterless form but with the given display name; QuickScan passes
			// "Mails" for a single-file source.
			string strSrcPath = m_objHelperClass.GetSourceFilePath();
			try
			{
				if (strSrcPath == null || strSrcPath == "")
				{
					return false;
				}
				if ( LstFiles != null && LstFiles.Count == 0 )
				{
					if ( File.Exists( strSrcPath ) == false )
					{
						return false;
					}
				}
				Path.GetFileName(strSrcPath);
				m_objFolder = new Folder();
				m_objFolder.m_objFolderID = new FolderID();
				m_objFolder.m_objFolderID.m_objMailboxId = m_objMailbox.m_objMailboxID;
				m_objFolder.m_objFolderID.m_strFolderID = Guid.NewGuid().ToString();
				m_objFolder.m_strFolderName = p_strFolderName;
				m_objFolder.m_folderPath = strSrcPath;
				m_objFolder.m_strMailboxName = m_objMailbox.m_strMailboxName;
				m_objFolder.m_FolderType = FolderType.SysGenFldrMailBox;
				m_objFolder.m_parentFolderID = m_objMailbox.m_objMailboxID.m_strMailboxID;
				if (m_objScanType == TORTEZA.MailExaminerCommon.ScanType.QUICK_SCAN)
				{
					 FolderObject objFolderObject = new FolderObject(m_objFolder);
					this.ScannedFolderList.Add(m_objFolder.m_objFolderID.m_strFolderID,objFolderObject);
				}
				if ( this.eGetFolder != null )
					eGetFolder( m_objFolder );
			}
			catch (Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
			}
			return true;
		}

		private bool RaiseFolderFoundEvent( FolderInfo p_objFolder )
		{
			// Turns a FolderInfo prepared by IterateFolder into a Folder, keeping its ID and
			// parent ID. Exceptions are logged and the method returns true; only an empty path, or
			// a missing file in single-file mode, gives false.
			string strSrcPath = p_objFolder.Path;
			try
			{
				if (strSrcPath == null || strSrcPath == "")
				{
					return false;
				}
				if ( LstFiles != null && LstFiles.Count == 0 )
				{
					if ( File.Exists( strSrcPath ) == false )
					{
						return false;
					}
				}
				string strFolderName = Path.GetFileName(strSrcPath);
				m_objFolder = new Folder();
				m_objFolder.m_objFolderID = new FolderID();
				m_objFolder.m_objFolderID.m_objMailboxId = m_objMailbox.m_objMailboxID;
				m_objFolder.m_objFolderID.m_strFolderID = p_objFolder.Id;
				m_objFolder.m_strFolderName = strFolderName;
				m_objFolder.m_folderPath = p_objFolder.Path;
				m_objFolder.m_strMailboxName = m_objMailbox.m_strMailboxName;
				m_objFolder.m_FolderType = FolderType.SysGenFldrMailBox;
				m_objFolder.m_parentFolderID = p_objFolder.ParentId;
				if ( m_objScanType == TORTEZA.MailExaminerCommon.ScanType.QUICK_SCAN )
				{
					FolderObject objFolderObject = new FolderObject(m_objFolder);
					this.ScannedFolderList.Add(m_objFolder.m_objFolderID.m_strFolderID, objFolderObject);
				}
				// Records path to Folder, first entry per path winning; Scan, SaveEMLFile and
				// QuickScan_GetMailInfo look files up here to set m_objFolder.
				if ( this.FoldrPathToIDMap != null && this.FoldrPathToIDMap.ContainsKey( m_objFolder.m_folderPath ) == false )
				{
					this.FoldrPathToIDMap.Add( m_objFolder.m_folderPath , m_objFolder );
				}
				if ( this.eGetFolder != null )
				{
					eGetFolder( m_objFolder );
				}
			}
			catch (Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
			}
			return true;
		}

		/// <summary>
		/// To raise the mailbox event for the source file.
		/// </summary>
		/// <returns>bool</returns>
		private bool RaiseMailBoxFoundEvent()
		{
			// Creates m_objMailbox with a fresh mailbox GUID and this reader's GUID and raises
			// eGetMailbox. The name comes from the helper's current source path; an empty path or
			// name returns false and leaves the previous mailbox in place.
			string strSrcPath = m_objHelperClass.GetSourceFilePath();
			if(strSrcPath == null || strSrcPath == "")
			{
				return false;
			}
			string strMailBoxName  = m_objHelperClass.GetNameFromSourceFilePath();
			if(string.IsNullOrEmpty(strMailBoxName))
			{
				return false;
			}
			m_objMailbox = new Mailbox();
			m_objMailbox.m_objMailboxID = new MailboxID();
			m_objMailbox.m_objMailboxID.m_strReaderID = m_ReaderGuid.ToString();
			m_objMailbox.m_objMailboxID.m_strMailboxID = Guid.NewGuid().ToString();
			m_objMailbox.m_strMailboxName = strMailBoxName;
			
			if(this.eGetMailbox != null)
			{
				this.eGetMailbox( m_objMailbox );
			}
			return true;
		}

		/// <summary>
		/// Checks only that the argument is non-empty; the name still comes from the helper's
		/// current source path, which is why IterateFolder sets that path first.
		/// </summary>
		private bool RaiseMailBoxFoundEvent( string p_strFilePath )
		{
			string strSrcPath = p_strFilePath;
			if(strSrcPath == null || strSrcPath == "")
			{
				return false;
			}
			string strMailBoxName  = m_objHelperClass.GetNameFromSourceFilePath();
			if(string.IsNullOrEmpty(strMailBoxName))
			{
				return false;
			}
			m_objMailbox = new Mailbox();
			m_objMailbox.m_objMailboxID = new MailboxID();
			m_objMailbox.m_objMailboxID.m_strReaderID = m_ReaderGuid.ToString();
			m_objMailbox.m_objMailboxID.m_strMailboxID = Guid.NewGuid().ToString();
			m_objMailbox.m_strMailboxName = strMailBoxName;
			
			if(this.eGetMailbox != null)
			{
				this.eGetMailbox( m_objMailbox );
			}
			return true;
		}
		
		/// <summary>
		/// to check if all threads finished working
		/// </summary>
		/// <returns>bool</returns>
		private bool  AllThreadsCompleted()
		{
			// Polls each search thread's done event with a zero timeout, so it never blocks.
			// Returns true only when every event is set; with an empty array the loop does not run
			// and the result is false.
			bool result = false;
			for(int iIndex= 0; iIndex < m_objThreadParams.Length; iIndex++)
			{
				if(!m_objThreadParams[iIndex].m_doneEvent.WaitOne(0,false))
				{
					result = false;
					break;
				}
				else
				{
					result = true;
				}
			}
			return result;
		}


		/// <summary>
		/// A thread, which is responsible for finding the mails.
		/// </summary>
		private void SearchMailsForFldr(object p_objThreadParams)
		{
			// Search worker like ThreadProcSearchMails, with the same state machine and offsets,
			// but it never sets m_objQOptimizationEvent. Instead, whenever the queue holds more
			// than 1000 entries after an enqueue, it queues a ThreadProcWriteAllMailsInQ work item
			// to drain it, and its finally waits for the last writer it launched.
			ThreadParams objCurThreadParam = (ThreadParams) p_objThreadParams ;
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> SearchMails()");
			CFile objCFile = null;
			long lScanCounter = objCurThreadParam.m_lStartChunk;
			byte [] bytMailData = null;
			int iMailDataLength = 1048576;
			bool bIsStartMailOffsetFound = false, bIsMessageIdFound = false ;
			long lStartMailOffset = -1, lMessageIdmarkerIndex = -1, lTempHolder = -1;
			MboxMailInfo objMailInfo = null;
			int mboxStartMarkerPos = 0;
			bool IsMBOXFormat = false;
			ThreadParams objWriteThreadParams = null;
			try
			{
				objCFile = new CFile( m_objHelperClass.GetSourceFilePath() );
				if ( objCFile.OpenFile() == false )
				{
					return;
				}
				while ( (lScanCounter + 11) <= objCurThreadParam.m_lEndChunk && m_bStopProcess == false )
				{
					bytMailData = null;
					if ( lScanCounter - 10 > 0 )
					{
						lScanCounter = lScanCounter - 10;
					}
					if ( objCFile.ReadData( out bytMailData , (ulong)lScanCounter , (uint)iMailDataLength ) == true )
					{
						if ( lScanCounter == 0 && IsMBOXStartMarkerFound( ref bytMailData , ref mboxStartMarkerPos ) )
						{
							IsMBOXFormat = true;
						}
						//looping between the chunks.
						for ( int iIndex = 0; iIndex < bytMailData.Length; iIndex++, lScanCounter++ )
						{
							if ( iIndex + 12 >= bytMailData.Length || m_bStopProcess == true )
							{
								lScanCounter = lScanCounter + 12;
								break;
							}
							else if ( bIsStartMailOffsetFound == true && bIsMessageIdFound == false )
							{
								if ( ( IsStartMailMarkerFound( ref bytMailData , ref iIndex ) == true && IsMBOXFormat == false ) || ( IsMBOXStartMarkerFound( ref bytMailData , ref iIndex ) == true && IsMBOXFormat == true ) )
								{
									if ( isValidFrom( objCFile , lScanCounter+2, objCurThreadParam.m_lEndChunk ) == true )
									{
										lMessageIdmarkerIndex = lScanCounter - 1;
										lTempHolder = lMessageIdmarkerIndex + 1;
										bIsStartMailOffsetFound = true;
										bIsMessageIdFound = true;
									}
								}
							}
							else if ( bIsStartMailOffsetFound == true && lMessageIdmarkerIndex > 0 )
							{
								if ( IsMessageIDMarkerFound( ref bytMailData ,ref iIndex ) == true || IsMIMEMarkerFound( ref bytMailData , ref iIndex ) == true )
								{
									bIsStartMailOffsetFound = false;
									bIsMessageIdFound = false;
									if ( lStartMailOffset < lMessageIdmarkerIndex )
									{
										objMailInfo = new MboxMailInfo();
										objMailInfo.m_lStartMailOffset = lStartMailOffset;
										objMailInfo.m_lEndMailOffset = lMessageIdmarkerIndex;
										objMailInfo.m_lSize = lMessageIdmarkerIndex - lStartMailOffset;
										this.m_objQMailObjToWrite.Enqueue( objMailInfo );
										// More than 1000 waiting entries start another writer;
										// before that, m_objFolder is switched to the current
										// file's folder so the writer stamps the right folder ID.
										if ( this.m_objQMailObjToWrite.Count > 1000 )
										{
											objWriteThreadParams = new ThreadParams();
											objWriteThreadParams.m_doneEvent = new System.Threading.ManualResetEvent(false);
											if ( this.FoldrPathToIDMap.ContainsKey( m_objHelperClass.m_strSourceFilePath ) )
											{
												m_objFolder = this.FoldrPathToIDMap[ m_objHelperClass.m_strSourceFilePath ];
											}
											System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback( ThreadProcWriteAllMailsInQ ) , objWriteThreadParams );
										}
									}
									if ( lTempHolder >= 0 )
									{
										bIsStartMailOffsetFound = true;
										lStartMailOffset = lTempHolder;
										lMessageIdmarkerIndex = -1;
										bIsMessageIdFound = false;
										continue;
									}
									else
									{
										lTempHolder = lMessageIdmarkerIndex = lStartMailOffset = -1;
										bIsMessageIdFound = false;
										continue;
									}
								}
							}
							if ( bIsStartMailOffsetFound == false )
							{
								if ( ( IsStartMailMarkerFound( ref bytMailData , ref iIndex ) == true && IsMBOXFormat == false ) || ( IsMBOXStartMarkerFound( ref bytMailData , ref iIndex ) == true && IsMBOXFormat == true )  )
								{
									if ( bIsStartMailOffsetFound == true )
									{
										if ( lTempHolder < 0 )
										{
											lTempHolder = lScanCounter - 1;
										}
									}
									else
									{
										lTempHolder = -1;
										lStartMailOffset = lScanCounter; 
										bIsStartMailOffsetFound = true;
										bIsMessageIdFound = false;
									}
								}
							}
						}
					}
				}
				if ( lStartMailOffset >= 0 && lStartMailOffset < objCurThreadParam.m_lTotalFileSize && lMessageIdmarkerIndex == -1 )
				{
					if ( bIsStartMailOffsetFound == true )
					{
						lScanCounter = lStartMailOffset;
						bIsMessageIdFound = false;
						bool bIsLoopBreakNeeded = false;
						while( lScanCounter + 11 <= objCurThreadParam.m_lEndChunk && m_bStopProcess == false && bIsLoopBreakNeeded == false )
						{
							if ( lScanCounter - 10 > 0 )
							{
								lScanCounter = lScanCounter - 10;
							}
							if ( objCFile.ReadData( out bytMailData, (ulong)lScanCounter , (uint)iMailDataLength ) == true )
							{
								for ( int iIndex = 0; iIndex < bytMailData.Length; iIndex++, lScanCounter++ )
								{
									if ( iIndex + 12 >= bytMailData.Length || m_bStopProcess == true )
									{
										lScanCounter = lScanCounter + 12;
										break;
									}
									else if ( bIsStartMailOffsetFound == true && bIsMessageIdFound == false )
									{
										if ( ( IsStartMailMarkerFound( ref bytMailData , ref iIndex ) == true && IsMBOXFormat == false ) || ( IsMBOXStartMarkerFound( ref bytMailData , ref iIndex ) == true && IsMBOXFormat == true  ) )
										{
											lMessageIdmarkerIndex = lScanCounter - 1;
											lTempHolder = lMessageIdmarkerIndex + 1;
											bIsStartMailOffsetFound = true;
											bIsMessageIdFound = true;
										}
									}
									else if ( bIsStartMailOffsetFound == true && lMessageIdmarkerIndex > 0 )
									{
										if ( IsMessageIDMarkerFound( ref bytMailData ,ref iIndex ) == true || IsMIMEMarkerFound( ref bytMailData , ref iIndex ) == true )
										{
											bIsStartMailOffsetFound = false;
											bIsMessageIdFound = false;
											if ( lStartMailOffset < lMessageIdmarkerIndex )
											{
												objMailInfo = new MboxMailInfo();
												objMailInfo.m_lStartMailOffset = lStartMailOffset;
												objMailInfo.m_lEndMailOffset = lMessageIdmarkerIndex;
												objMailInfo.m_lSize = lMessageIdmarkerIndex - lStartMailOffset;
												this.m_objQMailObjToWrite.Enqueue( objMailInfo );
												if ( this.m_objQMailObjToWrite.Count > 1000 )
												{
													objWriteThreadParams = new ThreadParams();
													objWriteThreadParams.m_doneEvent = new System.Threading.ManualResetEvent(false);
													if ( this.FoldrPathToIDMap.ContainsKey( m_objHelperClass.m_strSourceFilePath ) )
													{
														m_objFolder = this.FoldrPathToIDMap[ m_objHelperClass.m_strSourceFilePath ];
													}
													System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback( ThreadProcWriteAllMailsInQ ) , objWriteThreadParams );
												}
											}
											if ( lTempHolder >= 0 )
											{
												bIsStartMailOffsetFound = true;
												lStartMailOffset = lTempHolder;
												lMessageIdmarkerIndex = -1;
												bIsMessageIdFound = false;
											}
											else
											{
												lTempHolder = lMessageIdmarkerIndex = lStartMailOffset = -1;
												bIsMessageIdFound = false;
											}
										}
									}
								}
							}
						} 
						if ( lStartMailOffset < objCurThreadParam.m_lTotalFileSize && bIsLoopBreakNeeded == false )
						{
							objMailInfo = new MboxMailInfo();
							objMailInfo.m_lStartMailOffset = lStartMailOffset;
							objMailInfo.m_lEndMailOffset = objCurThreadParam.m_lTotalFileSize;
							objMailInfo.m_lSize = objCurThreadParam.m_lTotalFileSize - lStartMailOffset;
							this.m_objQMailObjToWrite.Enqueue( objMailInfo );
							if ( this.m_objQMailObjToWrite.Count > 1000 )
							{
								objWriteThreadParams = new ThreadParams();
								objWriteThreadParams.m_doneEvent = new System.Threading.ManualResetEvent(false);
								if ( this.FoldrPathToIDMap.ContainsKey( m_objHelperClass.m_strSourceFilePath ) )
								{
									m_objFolder = this.FoldrPathToIDMap[ m_objHelperClass.m_strSourceFilePath ];
								}
								System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback( ThreadProcWriteAllMailsInQ ) , objWriteThreadParams );
							}
						}
					}
				}
			}
			catch (Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
			}
			finally
			{
				if ( objCFile != null )
				{
					objCFile.Dispose();
				}
				if ( objWriteThreadParams != null )
				{
					objWriteThreadParams.m_doneEvent.WaitOne();
				}
			}
		}

		/// <summary>
		/// A thread, which is responsible for finding the mails.
		/// </summary>
		private void ThreadProcSearchMails(object p_objThreadParams)
		{
			// Search worker for one byte range of the current source file. It reads 1 MiB windows
			// through its own CFile and walks them byte by byte, with lScanCounter holding the
			// file offset of bytMailData[iIndex]. A small state machine finds a mail start, then
			// the next start that isValidFrom confirms, then waits for a header line inside that
			// next mail before queuing the previous mail for the writer.
			ThreadParams objCurThreadParam = (ThreadParams) p_objThreadParams ;
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> SearchMails()");
			CFile objCFile = null;
			long lScanCounter = objCurThreadParam.m_lStartChunk;
			byte [] bytMailData = null;
			int iMailDataLength = 1048576;
			// bIsStartMailOffsetFound means a mail start is known. bIsMessageIdFound means the
			// next confirmed start has been seen and the code now waits for a header line to
			// commit the pending mail; lMessageIdmarkerIndex is that mail's end and lTempHolder
			// the start of the following one.
			bool bIsStartMailOffsetFound = false, bIsMessageIdFound = false ;
			long lStartMailOffset = -1, lMessageIdmarkerIndex = -1, lTempHolder = -1;
			
			MboxMailInfo objMailInfo;
			int mboxStartMarkerPos = 0;
			// Chooses the start-marker rule: false uses IsStartMailMarkerFound (two line-break
			// bytes before the marker), true uses IsMBOXStartMarkerFound (one). Only a window read
			// at offset 0 can set it.
			bool IsMBOXFormat = false;
			try
			{
				objCFile = new CFile( m_objHelperClass.GetSourceFilePath() );
				if ( objCFile.OpenFile() == false )
				{
					return;
				}
				while ( (lScanCounter + 11) <= objCurThreadParam.m_lEndChunk && m_bStopProcess == false )
				{
					bytMailData = null;
					// Rewinds 10 bytes before each later read, so each window overlaps the end of
					// the previous one.
					if ( lScanCounter - 10 > 0 )
					{
						lScanCounter = lScanCounter - 10;
					}
					if ( objCFile.ReadData( out bytMailData , (ulong)lScanCounter , (uint)iMailDataLength ) == true )
					{
						// mboxStartMarkerPos is 0, so this asks whether the file begins with the
						// marker.
						if ( lScanCounter == 0 && IsMBOXStartMarkerFound( ref bytMailData , ref mboxStartMarkerPos ) )
						{
							IsMBOXFormat = true;
						}
						//looping between the chunks.
						for ( int iIndex = 0; iIndex < bytMailData.Length; iIndex++, lScanCounter++ )
						{
							// Stops 12 bytes before the window end because the matchers read up to
							// p_iIndex + 12. For a window of length L read at S, the loop stops at
							// iIndex = L - 12 with lScanCounter = S + L - 12; adding 12 gives S +
							// L, and the next pass rewinds to S + L - 10.
							if ( iIndex + 12 >= bytMailData.Length || m_bStopProcess == true )
							{
								lScanCounter = lScanCounter + 12;
								break;
							}
							else if ( bIsStartMailOffsetFound == true && bIsMessageIdFound == false )
							{
								if ( ( IsStartMailMarkerFound( ref bytMailData , ref iIndex ) == true && IsMBOXFormat == false ) || ( IsMBOXStartMarkerFound( ref bytMailData , ref iIndex ) == true && IsMBOXFormat == true ) )
								{
									// The next marker only counts if a header line follows it
									// before any other marker; the check starts 2 bytes past the
									// marker and ends at this thread's range end.
									if ( isValidFrom( objCFile , lScanCounter+2, objCurThreadParam.m_lEndChunk ) == true )
									{
										// The pending mail ends on the byte before the new marker,
										// and the new marker becomes the start of the following
										// mail.
										lMessageIdmarkerIndex = lScanCounter - 1;
										lTempHolder = lMessageIdmarkerIndex + 1;
										bIsStartMailOffsetFound = true;
										bIsMessageIdFound = true;
									}
								}
							}
							else if ( bIsStartMailOffsetFound == true && lMessageIdmarkerIndex > 0 )
							{
								if ( IsMessageIDMarkerFound( ref bytMailData ,ref iIndex ) == true || IsMIMEMarkerFound( ref bytMailData , ref iIndex ) == true )
								{
									bIsStartMailOffsetFound = false;
									bIsMessageIdFound = false;
									// Example: markers at 0 and 5000 and a header at 5100 queue a
									// mail with start 0, end 4999 and size 4999.
									if ( lStartMailOffset < lMessageIdmarkerIndex )
									{
										objMailInfo = new MboxMailInfo();
										objMailInfo.m_lStartMailOffset = lStartMailOffset;
										objMailInfo.m_lEndMailOffset = lMessageIdmarkerIndex;
										objMailInfo.m_lSize = lMessageIdmarkerIndex - lStartMailOffset;
										this.m_objQMailObjToWrite.Enqueue( objMailInfo );
										// Wakes a writer that is blocked on an empty queue.
										m_objQOptimizationEvent.Set();
									}
									// The confirmed next start becomes the current mail; continue
									// skips the start search for this byte.
									if ( lTempHolder >= 0 )
									{
										bIsStartMailOffsetFound = true;
										lStartMailOffset = lTempHolder;
										lMessageIdmarkerIndex = -1;
										bIsMessageIdFound = false;
										continue;
									}
									else
									{
										lTempHolder = lMessageIdmarkerIndex = lStartMailOffset = -1;
										bIsMessageIdFound = false;
										continue;
									}
								}
							}
							// Looks for a first start only while no mail is open.
							if ( bIsStartMailOffsetFound == false )
							{
								if ( ( IsStartMailMarkerFound( ref bytMailData , ref iIndex ) == true && IsMBOXFormat == false ) || ( IsMBOXStartMarkerFound( ref bytMailData , ref iIndex ) == true && IsMBOXFormat == true )  )
								{
									if ( bIsStartMailOffsetFound == true )
									{
										if ( lTempHolder < 0 )
										{
											lTempHolder = lScanCounter - 1;
										}
									}
									else
									{
										// lTempHolder is cleared because no following mail is
										// known yet.
										lTempHolder = -1;
										lStartMailOffset = lScanCounter; 
										bIsStartMailOffsetFound = true;
										bIsMessageIdFound = false;
									}
								}
							}
						}
					}
				}
				// When the range ends with a mail open and no end pending, the rest is scanned
				// again from that mail's start up to m_lEndChunk, this time without isValidFrom,
				// and whatever mail is still open afterwards is queued as running to
				// m_lTotalFileSize.
				if ( lStartMailOffset >= 0 && lStartMailOffset < objCurThreadParam.m_lTotalFileSize && lMessageIdmarkerIndex == -1 )
				{
					if ( bIsStartMailOffsetFound == true )
					{
						lScanCounter = lStartMailOffset;
						bIsMessageIdFound = false;
						bool bIsLoopBreakNeeded = false;
						while( lScanCounter + 11 <= objCurThreadParam.m_lEndChunk && m_bStopProcess == false && bIsLoopBreakNeeded == false )
						{
							if ( lScanCounter - 10 > 0 )
							{
								lScanCounter = lScanCounter - 10;
							}
							if ( objCFile.ReadData( out bytMailData, (ulong)lScanCounter , (uint)iMailDataLength ) == true )
							{
								for ( int iIndex = 0; iIndex < bytMailData.Length; iIndex++, lScanCounter++ )
								{
									if ( iIndex + 12 >= bytMailData.Length || m_bStopProcess == true )
									{
										lScanCounter = lScanCounter + 12;
										break;
									}
									else if ( bIsStartMailOffsetFound == true && bIsMessageIdFound == false )
									{
										if ( ( IsStartMailMarkerFound( ref bytMailData , ref iIndex ) == true && IsMBOXFormat == false ) || ( IsMBOXStartMarkerFound( ref bytMailData , ref iIndex ) == true && IsMBOXFormat == true  ) )
										{
											lMessageIdmarkerIndex = lScanCounter - 1;
											lTempHolder = lMessageIdmarkerIndex + 1;
											bIsStartMailOffsetFound = true;
											bIsMessageIdFound = true;
										}
									}
									else if ( bIsStartMailOffsetFound == true && lMessageIdmarkerIndex > 0 )
									{
										if ( IsMessageIDMarkerFound( ref bytMailData ,ref iIndex ) == true || IsMIMEMarkerFound( ref bytMailData , ref iIndex ) == true )
										{
											bIsStartMailOffsetFound = false;
											bIsMessageIdFound = false;
											if ( lStartMailOffset < lMessageIdmarkerIndex )
											{
												objMailInfo = new MboxMailInfo();
												objMailInfo.m_lStartMailOffset = lStartMailOffset;
												objMailInfo.m_lEndMailOffset = lMessageIdmarkerIndex;
												objMailInfo.m_lSize = lMessageIdmarkerIndex - lStartMailOffset;
												this.m_objQMailObjToWrite.Enqueue( objMailInfo );
												m_objQOptimizationEvent.Set();
											}
											if ( lTempHolder >= 0 )
											{
												bIsStartMailOffsetFound = true;
												lStartMailOffset = lTempHolder;
												lMessageIdmarkerIndex = -1;
												bIsMessageIdFound = false;
											}
											else
											{
												lTempHolder = lMessageIdmarkerIndex = lStartMailOffset = -1;
												bIsMessageIdFound = false;
											}
										}
									}
								}
							}
						} 
						// The last open mail is queued as running to the end of the file.
						if ( lStartMailOffset < objCurThreadParam.m_lTotalFileSize && bIsLoopBreakNeeded == false )
						{
							objMailInfo = new MboxMailInfo();
							objMailInfo.m_lStartMailOffset = lStartMailOffset;
							objMailInfo.m_lEndMailOffset = objCurThreadParam.m_lTotalFileSize;
							objMailInfo.m_lSize = objCurThreadParam.m_lTotalFileSize - lStartMailOffset;
							this.m_objQMailObjToWrite.Enqueue( objMailInfo );
							m_objQOptimizationEvent.Set();
						}
					}
				}
			}
			catch (Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
			}
			finally
			{
				if ( objCFile != null )
				{
					objCFile.Dispose();
				}
				// Set in finally, so the writer's AllThreadsCompleted and Scan's WaitOne see this
				// thread finish even after an exception. The extra Set on the queue event wakes a
				// writer waiting on an empty queue so it tests its exit condition again.
				objCurThreadParam.m_doneEvent.Set();
				m_objQOptimizationEvent.Set();
			}
		}

		/// <summary>
		/// Writes one mail from p_objCFile to p_strEMLFileName. Mails of 5 MiB (5242880 bytes) or
		/// more take the chunked branch through a FileStream; smaller ones are read in one call and
		/// written with File.WriteAllBytes. Null or empty inputs and a failed small read return
		/// false; exceptions are logged and the result is still true.
		/// </summary>
		private bool  SaveEML( CFile p_objCFile , string p_strEMLFileName , MboxMailInfo p_objMboxMailInfo )
		{
			byte [] bytData = null;
			int iChunkSize = 1048576;
			FileStream objOutFileStream = null;
			long lChunkCounter = p_objMboxMailInfo.m_lStartMailOffset;
			long lConsumedChunk = 0;
			
			if ( p_objCFile == null || string.IsNullOrEmpty( p_strEMLFileName ) || p_objMboxMailInfo == null )
			{
				return false;
			}
			if ( p_objMboxMailInfo.m_lSize >= 5242880 )
			{
				try
				{
					objOutFileStream = new FileStream( p_strEMLFileName , FileMode.Create ,FileAccess.ReadWrite,FileShare.Read);
					while ( iChunkSize < p_objMboxMailInfo.m_lSize )
					{
						if ( p_objCFile.ReadData( out bytData , (ulong)lChunkCounter , 1048576 ) == true )
						{
							objOutFileStream.Write( bytData , 0 , 1048576);
							lConsumedChunk = lConsumedChunk + 1048576; 
							lChunkCounter = lChunkCounter + 1048576;
							objOutFileStream.Position = objOutFileStream.Position + 1048576;
						}
						iChunkSize = iChunkSize + 1048576;
					}
					if ( iChunkSize > p_objMboxMailInfo.m_lSize )
					{
						iChunkSize = iChunkSize -(int)p_objMboxMailInfo.m_lSize;
						if ( p_objCFile.ReadData( out bytData , (ulong)lChunkCounter , (uint)iChunkSize ) == true )
						{
							objOutFileStream.Write( bytData , 0 , 1048576);
							lConsumedChunk = lConsumedChunk + 1048576; 
						}
					}
				}
				catch ( Exception ae )
				{
					m_objHelperClass.m_objLogFile.Error("MailAnalyser : SaveEML() ->" + ae.Message + "\n" + ae.StackTrace);
				}
				finally
				{
					if ( objOutFileStream != null )
					{
						objOutFileStream.Close();
					}
					objOutFileStream = null;
				}
			}
			else
			{
				try
				{
					if ( p_objCFile.ReadData( out bytData , (ulong)p_objMboxMailInfo.m_lStartMailOffset , (uint)p_objMboxMailInfo.m_lSize ) == true )
					{
						System.IO.File.WriteAllBytes( p_strEMLFileName , bytData );
					}	
					else
					{
						return false;
					}
				}
				catch ( Exception ae )
				{
					m_objHelperClass.m_objLogFile.Error("MailAnalyser : SaveEML() ->" + ae.Message + "\n" + ae.StackTrace);
				}
			}
			return true;
		}

		/// <summary>
		/// Writer variant that drains the queue until it is empty and then returns. It names EML
		/// files from the reader GUID and start offset only, maps headers with
		/// MailHeaderPropertiesMapping and the scan's attachment filter, and otherwise follows
		/// ThreadProcWriteAllMailsInQ, including the progress logic.
		/// </summary>
		private void WriteAllMailsInQForFldr ( object p_objThreadParam )
		{
			this.m_uiSuccessMailCnt = 0;
			MboxMailInfo objMailInfo = null;
			short sLoopCounter = 0;
			long lFileSize = m_objHelperClass.GetFileSize();
			string strFileName = string.Empty;
			ThreadParams objCurThreadParam = (ThreadParams) p_objThreadParam;
			int iCurPercentage = -1;
			CFile objCFile = new CFile( m_objHelperClass.GetSourceFilePath() );
			MailManipulator objMailManipulator = new MailManipulator();
			objMailManipulator.eGetAttachment += new AttachmentFound( m_objMailManipulator_eGetAttachment );
			try
			{
				if ( objCFile != null )
				{
					if ( objCFile.OpenFile() == false )
					{
						return;
					}
					while ( m_objQMailObjToWrite.Count > 0 )
					{
						if ( m_bStopProcess == true ) break;
						objMailManipulator.m_objMail = null;
						objMailInfo = null;
						if ( m_objQMailObjToWrite.Count <= 0 )
						{
							m_objQOptimizationEvent.WaitOne();
							m_objQOptimizationEvent.Reset();
						}
						else
						{
							if ( sLoopCounter > 100 )
							{
								sLoopCounter = 0;
								GC.Collect();
							}
							objMailInfo = (MboxMailInfo)m_objQMailObjToWrite.Dequeue();
							if ( objMailInfo != null )
							{
								if ( objMailInfo.m_lStartMailOffset < objMailInfo.m_lEndMailOffset )
								{
									strFileName = m_objHelperClass.m_strDestinationPath + m_ReaderGuid.ToString() + '_' + objMailInfo.m_lStartMailOffset.ToString() + ".eml";
									if ( writeDataToFile( objCFile, objMailInfo.m_lStartMailOffset , objMailInfo.m_lSize , strFileName ) == true )
									{
										try
										{
											objMailManipulator.m_objMail = new Mail();
											objMailManipulator.m_objMail.m_objMailID = new MailID();
											if ( LstFiles != null && LstFiles.Count > 0 )
											{
												objMailManipulator.m_objMail.m_objMailID.m_strGenericID = objMailManipulator.m_objMail.m_objMailID.m_strMailID = m_objHelperClass.m_strSourceFilePath + "*" + m_ReaderGuid.ToString() + System.Guid.NewGuid().ToString() + objMailInfo.m_lStartMailOffset.ToString();
											}
											else
											{
												objMailManipulator.m_objMail.m_objMailID.m_strGenericID = objMailManipulator.m_objMail.m_objMailID.m_strMailID = m_ReaderGuid.ToString() + objMailInfo.m_lStartMailOffset.ToString();
											}
											objMailManipulator.m_objMail.m_objMailID.m_objFolderID = this.m_objFolder.m_objFolderID;
											MailBee.Mime.MailMessage objMailBeeMail = null;
											try
											{
												objMailBeeMail = new MailBee.Mime.MailMessage();
												objMailBeeMail.LoadMessage( strFileName );
												objMailBeeMail.SaveMessage( strFileName );
												objMailBeeMail.Dispose();
												objMailBeeMail = null;
											}
											catch(Exception) 
											{
												if ( objMailBeeMail != null )
												{
													objMailBeeMail.Dispose();
													objMailBeeMail = null;
												}
											}
											objMailManipulator.MailHeaderPropertiesMapping( strFileName , this.m_objFolder.m_folderPath , m_objHelperClass.GetDestinationPath(), m_oAttachFilter);

											objMailManipulator.m_objMail.m_strEMLFilePath = strFileName;
											objMailInfo.SetProperties( objMailManipulator.m_objMail.m_objMailID , objMailInfo.m_lStartMailOffset , objMailInfo.m_lEndMailOffset , objMailInfo.m_lEndMailOffset - objMailInfo.m_lStartMailOffset , strFileName );
											this.m_objAllMails.Add( objMailManipulator.m_objMail.m_objMailID.m_strMailID , objMailInfo );
											if ( this.eGetMail != null )
											{
												if ( this.m_Mode == Mode.Export && string.IsNullOrEmpty( objMailManipulator.m_objMail.m_strEMLFilePath ) == false && File.Exists( objMailManipulator.m_objMail.m_strEMLFilePath ) )
												{
													try
													{
														System.IO.File.Delete( objMailManipulator.m_objMail.m_strEMLFilePath );
													}
													catch(Exception ae)
													{
														m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
													}
												}

												objMailManipulator.m_objMail.m_objIPMClassType =  IPMClassType.IPM_NOTE;
												if ( objMailManipulator.m_objMail.SentOn == DateTime.MinValue )
												{
													objMailManipulator.m_objMail.SentOn = objMailManipulator.m_objMail.ReceivedDateTime;
												}
												if ( objMailManipulator.m_objMail.ReceivedDateTime == DateTime.MinValue )
												{
													objMailManipulator.m_objMail.ReceivedDateTime = objMailManipulator.m_objMail.SentOn;
												}
												this.eGetMail( objMailManipulator.m_objMail );
												this.m_uiSuccessMailCnt++;
												if ( string.IsNullOrEmpty( objMailManipulator.m_objMail.m_strEMLFilePath ) == false && File.Exists ( objMailManipulator.m_objMail.m_strEMLFilePath ) )
												{
													try
													{
														File.Delete( objMailManipulator.m_objMail.m_strEMLFilePath );
													}
													catch(Exception ae)
													{
														m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
													}
												}
											}
											iCurPercentage = this.m_objHelperClass.CalculatePercentage( ref objMailInfo.m_lEndMailOffset );
											if ( iCurPercentage < 0 )
											{
												iCurPercentage = 0;
											}
											if ( this.LstFiles != null && this.LstFiles.Count > 0 )
											{
												iCurPercentage = iCurPercentage / this.LstFiles.Count;
											}
											if ( iCurPercentage <= 100 && iCurPercentage > 0 )
											{
												if ( this.LstFiles != null && this.LstFiles.Count > 0 )
												{
													if ( this.m_objHelperClass.m_strSourceFilePath.Equals( (string)this.LstFiles[0] , StringComparison.OrdinalIgnoreCase ) == true )
													{
														this.m_iPercentage = iCurPercentage;
														if ( this.eGetPercentage != null )
														{
															this.eGetPercentage( this.m_iPercentage );
														}
													}
													else if ( this.m_objHelperClass.m_strSourceFilePath.Equals( (string)this.LstFiles[0] , StringComparison.OrdinalIgnoreCase ) == false && iCurPercentage > 0 && this.m_iPrevPercentage < iCurPercentage )
													{
														this.m_iPercentage = this.m_iPercentage + ( iCurPercentage - this.m_iPrevPercentage );
														if ( this.eGetPercentage != null )
														{
															this.eGetPercentage( this.m_iPercentage );
														}
													}
												}
												else
												{
													if ( this.m_iPercentage < iCurPercentage )
													{
														this.m_iPercentage = iCurPercentage;
														if ( this.eGetPercentage != null )
														{
															this.eGetPercentage( this.m_iPercentage );
														}
													}
												}
												this.m_iPrevPercentage = iCurPercentage;
											}
											sLoopCounter++;
										}
										catch(Exception ae)
										{
											m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
										}
									}
									else
									{
										this.m_objHelperClass.m_objLogFile.Info("Read Error !!!");
									}
								}
								else
								{
									this.m_objHelperClass.m_objLogFile.Info("Mail Start and End Finding Error!!!");
								}
							}
						}
					}
				}
			}
			catch (Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
			}
			finally
			{
				objMailManipulator.eGetAttachment -= new AttachmentFound( m_objMailManipulator_eGetAttachment );
				objMailManipulator.m_objMail = null;
				objMailInfo = null;
				objMailManipulator = null;
				if ( objCFile != null )
				{
					objCFile.Dispose();
				}
				objCFile = null;
				GC.Collect();
			}
		}
        /// <summary>
		/// A thread, which is responsible for writing the found mails and raising the mail events.
		/// </summary>
		private void ThreadProcWriteAllMailsInQ(object p_objThreadParam)
		{
			// Single consumer of the mail queue; each writer restarts the mail count at 0. For
			// each queued range it writes a temporary EML file, rewrites it through MailBee, maps
			// headers into a Mail, records the MboxMailInfo under the new mail ID, raises
			// eGetMail, deletes the EML file and reports progress. It sets its done event in
			// finally.
			this.m_uiSuccessMailCnt = 0;
			MboxMailInfo objMailInfo = null;
			short sLoopCounter = 0;
			long lFileSize = m_objHelperClass.GetFileSize();
			string strFileName = string.Empty;
			ThreadParams objCurThreadParam = (ThreadParams) p_objThreadParam;
			int iCurPercentage = -1 ;
			
			CFile objCFile = new CFile( m_objHelperClass.GetSourceFilePath() );
			MailManipulator objMailManipulator = new MailManipulator();
			objMailManipulator.eGetAttachment += new AttachmentFound( m_objMailManipulator_eGetAttachment );
			try
			{
				if ( objCFile != null )
				{
					if ( objCFile.OpenFile() == false )
					{
						return;
					}
					// Keeps running while any search thread is unfinished or mails are still
					// queued, so mails queued just before the last search thread ends are still
					// written.
					while ( ( !AllThreadsCompleted() || m_objQMailObjToWrite.Count > 0 )  )
					{
						// Any stop request ends the loop; mails still queued are left unwritten.
						if ( m_bStopProcess == true && m_objScanType == TORTEZA.MailExaminerCommon.ScanType.QUICK_SCAN || m_bStopProcess == true ) 
						{
							break;
						}
						objMailManipulator.m_objMail = null;
						objMailInfo = null;
						if ( m_objQMailObjToWrite.Count <= 0 )
						{
							// Blocks until a search thread enqueues or finishes, then resets the
							// event so the next empty queue blocks again.
							m_objQOptimizationEvent.WaitOne();
							m_objQOptimizationEvent.Reset();
						}
						else
						{
							// Forces a collection about every 101 written mails; sLoopCounter
							// rises only for mails that reached the end of processing.
							if ( sLoopCounter > 100 )
							{
								sLoopCounter = 0;
								GC.Collect();
							}
							objMailInfo = (MboxMailInfo)m_objQMailObjToWrite.Dequeue();
							if ( objMailInfo != null )
							{
								// A range whose start is not before its end is logged and dropped.
								if ( objMailInfo.m_lStartMailOffset < objMailInfo.m_lEndMailOffset )
								{
									// The new GUID in the name keeps temporary files apart even
									// for equal offsets; for offset 4096 the name ends in
									// "_4096.eml".
									strFileName = m_objHelperClass.m_strDestinationPath + m_ReaderGuid.ToString() + System.Guid.NewGuid().ToString() + '_' + objMailInfo.m_lStartMailOffset.ToString() + ".eml";
									if ( writeDataToFile( objCFile, objMailInfo.m_lStartMailOffset , objMailInfo.m_lSize , strFileName ) == true )
									{
										try
										{
											objMailManipulator.m_objMail = new Mail();
											objMailManipulator.m_objMail.m_objMailID = new MailID();
											if ( LstFiles != null && LstFiles.Count > 0 )
											{
												// Quick scan IDs read path + '*' + reader GUID + '_'
												// + offset, which QuickScan_GetMailInfo parses back.
												// Deep scan IDs add a new GUID and no '_', so only
												// m_objAllMails can resolve them.
												if ( m_objScanType == TORTEZA.MailExaminerCommon.ScanType.QUICK_SCAN )
												{
													objMailManipulator.m_objMail.m_objMailID.m_strGenericID = objMailManipulator.m_objMail.m_objMailID.m_strMailID = m_objHelperClass.m_strSourceFilePath + "*" + m_ReaderGuid.ToString() + '_' + objMailInfo.m_lStartMailOffset.ToString();
												}
												else
												{
													objMailManipulator.m_objMail.m_objMailID.m_strGenericID = objMailManipulator.m_objMail.m_objMailID.m_strMailID = m_objHelperClass.m_strSourceFilePath + "*" + m_ReaderGuid.ToString() + System.Guid.NewGuid().ToString() + objMailInfo.m_lStartMailOffset.ToString();
												}
											}
											else
											{
												// Single-file IDs are reader GUID + '_' + offset.
												// The generic ID is set to the same string, which
												// lets attachment lookups use it as the
												// m_objAllMails key.
												objMailManipulator.m_objMail.m_objMailID.m_strGenericID = objMailManipulator.m_objMail.m_objMailID.m_strMailID = m_ReaderGuid.ToString() + '_' + objMailInfo.m_lStartMailOffset.ToString();
											}
											// m_objFolder was set for this file before the writer
											// was started, so every mail of the run belongs to
											// that folder.
											objMailManipulator.m_objMail.m_objMailID.m_objFolderID = this.m_objFolder.m_objFolderID;
											MailBee.Mime.MailMessage objMailBeeMail = null;
											try
											{
												// Load and save through MailBee rewrite the file in
												// place; a parse failure is swallowed and the raw
												// bytes stay as written.
												objMailBeeMail = new MailBee.Mime.MailMessage();
												objMailBeeMail.LoadMessage( strFileName );
												objMailBeeMail.SaveMessage( strFileName );
												objMailBeeMail.Dispose();
												objMailBeeMail = null;
											}
											catch(Exception) 
											{
												if ( objMailBeeMail != null )
												{
													objMailBeeMail.Dispose();
													objMailBeeMail = null;
												}
											}
											// A stop during a quick scan leaves before the mapping
											// and before anything is recorded for this mail.
											if ( m_bStopProcess == true && m_objScanType == TORTEZA.MailExaminerCommon.ScanType.QUICK_SCAN ) break;
											objMailManipulator.MailHeaderPropertiesMappingUsingChilkat(  strFileName , this.m_objFolder.m_folderPath , m_objHelperClass.GetDestinationPath());

											objMailManipulator.m_objMail.m_strEMLFilePath = strFileName;
											objMailInfo.SetProperties( objMailManipulator.m_objMail.m_objMailID , objMailInfo.m_lStartMailOffset , objMailInfo.m_lEndMailOffset , objMailInfo.m_lEndMailOffset - objMailInfo.m_lStartMailOffset , strFileName );
											// Add throws on a repeated ID; the catch below logs it
											// and the mail is not reported.
											this.m_objAllMails.Add( objMailManipulator.m_objMail.m_objMailID.m_strMailID , objMailInfo );
											if ( this.eGetMail != null )
											{
												// In Export mode the temporary file is deleted
												// before subscribers see the mail.
												if ( this.m_Mode == Mode.Export && string.IsNullOrEmpty( objMailManipulator.m_objMail.m_strEMLFilePath ) == false && File.Exists( objMailManipulator.m_objMail.m_strEMLFilePath ) )
												{
													try
													{
														System.IO.File.Delete( objMailManipulator.m_objMail.m_strEMLFilePath );
													}
													catch(Exception ae)
													{
														m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
													}
												}

												objMailManipulator.m_objMail.m_objIPMClassType =  IPMClassType.IPM_NOTE;
												// Missing dates borrow from each other: a mail with
												// only a received date gets it as sent date too, and
												// the reverse.
												if ( objMailManipulator.m_objMail.SentOn == DateTime.MinValue )
												{
													objMailManipulator.m_objMail.SentOn = objMailManipulator.m_objMail.ReceivedDateTime;
												}
												if ( objMailManipulator.m_objMail.ReceivedDateTime == DateTime.MinValue )
												{
													objMailManipulator.m_objMail.ReceivedDateTime = objMailManipulator.m_objMail.SentOn;
												}
												if ( m_bStopProcess == true && m_objScanType == TORTEZA.MailExaminerCommon.ScanType.QUICK_SCAN ) break;
												this.eGetMail( objMailManipulator.m_objMail );
												this.m_uiSuccessMailCnt++;
												// The temporary file is removed after the event;
												// ProcessMail and the retrieval threads recreate it
												// from the stored offsets through SaveEMLFile.
												if (   string.IsNullOrEmpty( objMailManipulator.m_objMail.m_strEMLFilePath ) == false && File.Exists ( objMailManipulator.m_objMail.m_strEMLFilePath ) == true )
												{
													try
													{
														File.Delete( objMailManipulator.m_objMail.m_strEMLFilePath );
													}
													catch(Exception ae)
													{
														m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
													}
												}
											}
											// Per-file progress from the helper for the end offset
											// of this mail; negative values are clamped to 0.
											iCurPercentage = this.m_objHelperClass.CalculatePercentage( ref objMailInfo.m_lEndMailOffset );
											if ( iCurPercentage < 0 )
											{
												iCurPercentage = 0;
											}

											// A quick scan handles one folder file per run, so the
											// raw per-file value is reported.
											if ( m_objScanType == TORTEZA.MailExaminerCommon.ScanType.QUICK_SCAN )
											{
												if ( this.eGetPercentage != null )
												{
													this.eGetPercentage( iCurPercentage );
												}
											}
											else
											{
												if ( this.LstFiles != null && this.LstFiles.Count > 0 )
												{
													// Divides by the number of files, e.g. 60% of one
													// file out of 3 gives 20.
													iCurPercentage = iCurPercentage / this.LstFiles.Count;
												}
												if ( iCurPercentage <= 100 && iCurPercentage > 0 )
												{
													if ( this.LstFiles != null && this.LstFiles.Count > 0 )
													{
														// For the first listed file the scaled value is
														// itself the overall percentage.
														if ( this.m_objHelperClass.m_strSourceFilePath.Equals( (string)this.LstFiles[0] , StringComparison.OrdinalIgnoreCase ) == true )
														{
															this.m_iPercentage = iCurPercentage;
															if ( this.eGetPercentage != null )
															{
																this.eGetPercentage( this.m_iPercentage );
															}
														}
														else if ( this.m_objHelperClass.m_strSourceFilePath.Equals( (string)this.LstFiles[0] , StringComparison.OrdinalIgnoreCase ) == false && iCurPercentage > 0 && this.m_iPrevPercentage < iCurPercentage )
														{
															// Later files add their growth since the previous
															// mail: with m_iPercentage 50, previous 10 and
															// current 20, the report becomes 60.
															this.m_iPercentage = this.m_iPercentage + ( iCurPercentage - this.m_iPrevPercentage );
															if ( this.eGetPercentage != null )
															{
																this.eGetPercentage( this.m_iPercentage );
															}
														}
													}
													else
													{
														// In single-file mode the value is only ever raised,
														// never lowered.
														if ( this.m_iPercentage < iCurPercentage )
														{
															this.m_iPercentage = iCurPercentage;
															if ( this.eGetPercentage != null )
															{
																this.eGetPercentage( this.m_iPercentage );
															}
														}
													}
													this.m_iPrevPercentage = iCurPercentage;
												}
											}
											sLoopCounter++;
										}
										catch (Exception ae)
										{
											m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
										}
									}
									else
									{
										this.m_objHelperClass.m_objLogFile.Info("Read Error !!!");
									}
								}
								else
								{
									this.m_objHelperClass.m_objLogFile.Info("Mail Start and End Finding Error!!!");
								}
							}
						}
					}
				}
			}
			catch (Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
			}
			finally
			{
				objMailManipulator.eGetAttachment -= new AttachmentFound( m_objMailManipulator_eGetAttachment );
				objMailManipulator.m_objMail = null;
				objMailInfo = null;
				objMailManipulator = null;
				if ( objCFile != null )
				{
					objCFile.Dispose();
				}
				objCFile = null;
				// Lets Scan and QuickScanGetFolderItems, which wait on this event, return.
				objCurThreadParam.m_doneEvent.Set();
				GC.Collect();
			}
		}


		/// <summary>
		/// To write data to a file.
		/// </summary>
		/// <returns></returns>
		private bool writeDataToFile(CFile p_objFile, long p_startOffset, long p_size, string p_strEMLFileName)
		{
			// Copies p_size bytes from p_startOffset of p_objFile into p_strEMLFileName. Above 4
			// MiB (4194304 bytes) it works in 4 MiB pieces: 10 MiB becomes reads of 4 MiB, 4 MiB
			// and a final 2 MiB. Smaller mails are read in one call and written with
			// File.WriteAllBytes. Errors are logged with the file name and give false.
			bool result = false;
			FileStream fStream = null;
			try
			{
				//writing the data to the EML file
				byte[] bytData = null;
				//if size is greater than 4Mb then writing data to file in chunks for optimization.
				if (p_size > 4194304 && !string.IsNullOrEmpty(p_strEMLFileName))
				{
					long startOffset = p_startOffset;
					long iLeftBytes = p_size;

					// Append mode adds to any file already at this path; the writer's names carry
					// a new GUID, so they point to fresh files.
					fStream = new FileStream(p_strEMLFileName,FileMode.Append);

					while (iLeftBytes != 0)
					{
						if (iLeftBytes < 4194304)
						{
							p_objFile.ReadData(out bytData, (ulong)startOffset, (uint)(iLeftBytes));
							fStream.Write(bytData, 0, bytData.Length);
							bytData = null;
							break;
						}

						else
						{
							p_objFile.ReadData(out bytData, (ulong)startOffset, 4194304);
							fStream.Write(bytData, 0, bytData.Length);
							bytData = null;
						}

						// Runs only after a full 4 MiB piece; the shorter last piece leaves the
						// loop through the break above.
						iLeftBytes = iLeftBytes - 4194304;
						startOffset = startOffset + 4194304;
					}
                    //for releasing the file handling at the earliest and to avoid the IO.
                    fStream.Close();
                    fStream.Dispose();
                    fStream = null;

					result = true;
				}
				else if(p_objFile.ReadData(out bytData, (ulong)p_startOffset, (uint)p_size) && !string.IsNullOrEmpty(p_strEMLFileName))
				{
					// Reached only when the read succeeded and a file name was given; otherwise
					// the result stays false.
					System.IO.File.WriteAllBytes(p_strEMLFileName, bytData);
					result = true;
				}
			}
			catch (Exception ae)
			{
				result = false;
				m_objHelperClass.m_objLogFile.Error(p_strEMLFileName + "EML FILE NOT CREATED ");
				m_objHelperClass.m_objLogFile.Error(ae);
			}
			finally
			{
				//for releasing the file handling at the earliest and to avoid the IO.
				if (fStream != null)
				{
					fStream.Close();
				}
				fStream = null;
				GC.Collect();
			}
			return result;
		}


		/// <summary>
		/// A thread, which is responsible for getting and saving the mails as and when requested,
		/// and for raising the respective events if requested.
		/// </summary>
		private void ThreadProcGetMailList(object p_objGetMailListParams)
		{
			// Worker for GetMailList(MailID[]), which blocks on m_doneEvent; every exit path, the
			// early returns included, sets that event so the caller wakes. For each ID found in
			// m_objAllMails it re-creates the EML file through SaveEMLFile, maps headers without
			// an attachment filter, counts the mail and raises eGetMail; unknown IDs are skipped.
			GetMailListParams objCurThreadParam = (GetMailListParams) p_objGetMailListParams ;
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> GetMailList()");
			
			if ( this.m_bStopProcess == true )
			{
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
				return;
			}

			string strDestFilePath = m_objHelperClass.GetDestinationPath();

			if ( objCurThreadParam.m_objMailIds.Length <= 0 || string.IsNullOrEmpty( strDestFilePath ) )
			{
				m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
				return;
			}

			if ( Directory.Exists( strDestFilePath ) == false )
			{
				m_objHelperClass.m_objLogFile.Info("Path does not exists.");
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
				return;
			}

			if(m_objAllMails.Count <= 0)
			{
				m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
				return;
			}
			try
			{
				for ( int iIndex = 0 ; iIndex < objCurThreadParam.m_objMailIds.Length; iIndex++ )
				{
					if ( this.m_bStopProcess == true )
					{
						break;
					}
					
					if ( this.eGetPercentage != null )
					{
						try
						{
							// Progress by position in the request: with 5 IDs, the third (iIndex
							// 2) gives 40; the first gives 0 and is not reported.
							this.m_iPercentage = iIndex*100/objCurThreadParam.m_objMailIds.Length;
							if ( this.m_iPercentage > 0 && this.m_iPercentage <= 100 )
							{
								this.eGetPercentage( this.m_iPercentage );
							}
						}
						catch(Exception ae)
						{
							m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
						}
					}
					try
					{
						MboxMailInfo objMailInfo = (MboxMailInfo) m_objAllMails[objCurThreadParam.m_objMailIds[iIndex].m_strMailID];
						if ( objMailInfo == null )
						{
							continue;
						}
						
						if ( SaveEMLFile( ref strDestFilePath , ref objMailInfo ) == true )
						{
							MailManipulator objDotNetMailManipulator = new MailManipulator();
							objDotNetMailManipulator.eGetAttachment += new AttachmentFound( m_objMailManipulator_eGetAttachment );
							objDotNetMailManipulator.m_objMail = new Mail();
							objDotNetMailManipulator.m_objMail.m_strEMLFilePath = objMailInfo.m_strEmlPath;
							objDotNetMailManipulator.m_objMail.m_objMailID = objMailInfo.m_objMail_ID;
							// m_objFolder's path was switched by SaveEMLFile in folder mode, so
							// the mapping uses the folder of the mail's own file.
							objDotNetMailManipulator.MailHeaderPropertiesMapping(objMailInfo.m_strEmlPath,this.m_objFolder.m_folderPath,this.m_objHelperClass.GetDestinationPath(),null);
							objDotNetMailManipulator.m_objMail.m_objIPMClassType =  IPMClassType.IPM_NOTE;
							this.m_uiSuccessMailCnt++;
							if(this.eGetMail != null)
							{
								this.eGetMail( objDotNetMailManipulator.m_objMail );
							}
							objDotNetMailManipulator.m_objMail.m_strEMLFilePath = null;
							objDotNetMailManipulator.m_objMail.m_objMailID = null;
							objDotNetMailManipulator.m_objMail=null;
							objDotNetMailManipulator.eGetAttachment -= new AttachmentFound( m_objMailManipulator_eGetAttachment );
						}
					}
					catch(Exception ae)
					{
						m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
					}
				}
			}
			catch(Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
			}
			finally
			{
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
			}
		}


		/// <summary>
		/// A thread, which is responsible for getting and saving the mails as and when requested,
		/// and for raising the respective events if requested.
		/// </summary>
		private void ThreadProcGetFolderItems(object p_objGetFolderItemsParams)
		{
			// Worker for deep-scan folder requests. It walks every entry of m_objAllMails in
			// Hashtable order, not file order, keeps the mails whose folder ID equals the
			// requested one, re-creates each EML file, maps headers with the request's attachment
			// filter, applies the optional email filter and raises eGetMail for mails that pass.
			// Every exit path sets the done event the caller waits on.
			int iPercentage = 0; 
			GetFolderItemsParams objCurThreadParam = (GetFolderItemsParams) p_objGetFolderItemsParams ;
			AttachFilterOptions oAttachFilter = null;
			if ( objCurThreadParam.m_oGetParams != null )
			{
				oAttachFilter = objCurThreadParam.m_oGetParams.AttachFilter;
			}
			MboxMailInfo objMailInfo = null ;
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> GetMailList()");
			if ( this.m_bStopProcess == true )
			{
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
				return;
			}
			if ( objCurThreadParam.m_objFolderId == null )
			{
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
				return;
			}
			if ( objCurThreadParam.m_objFolderId.m_strFolderID == null )
			{
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
				return;
			}
			string strDestFilePath = m_objHelperClass.GetDestinationPath();

			if ( m_objAllMails.Count <= 0 || string.IsNullOrEmpty( strDestFilePath ) )
			{
				m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
				return;
			}

			if ( Directory.Exists( strDestFilePath ) == false )
			{
				m_objHelperClass.m_objLogFile.Info("Path does not exists.");
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
				return;
			}

			if(m_objAllMails.Count <= 0)
			{
				m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
				return;
			}
			try
			{
				foreach ( object objConstMailInfo in this.m_objAllMails.Values )
				{
					if ( this.m_bStopProcess == true )
					{
						break;
					}
					
					if ( this.eGetPercentage != null )
					{
						try
						{
							// Progress counts all indexed mails, matching or not: with 200 mails
							// the 50th entry reports 25.
							this.m_iPercentage = iPercentage*100/m_objAllMails.Count;
							if ( this.m_iPercentage > 0 && this.m_iPercentage <= 100 )
							{
								this.eGetPercentage( this.m_iPercentage );
							}
						}
						catch( Exception ae )
						{
							m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
						}
					}
					try
					{
						objMailInfo = (MboxMailInfo) objConstMailInfo ;
						if ( objMailInfo != null && objMailInfo.m_objMail_ID.m_objFolderID.m_strFolderID.Equals( objCurThreadParam.m_objFolderId.m_strFolderID ) == true )
						{
							if ( objMailInfo.m_objMail_ID != null )
							{
								if ( SaveEMLFile( ref strDestFilePath , ref objMailInfo ) == true )
								{
									MailManipulator objDotNetMailManipulator = new MailManipulator();
									objDotNetMailManipulator.eGetAttachment += new AttachmentFound( m_objMailManipulator_eGetAttachment );
									objDotNetMailManipulator.m_objMail = new Mail();
									objDotNetMailManipulator.m_objMail.m_strEMLFilePath = objMailInfo.m_strEmlPath;
									objDotNetMailManipulator.m_objMail.m_objMailID = objMailInfo.m_objMail_ID;
									objDotNetMailManipulator.MailHeaderPropertiesMapping(objMailInfo.m_strEmlPath,this.m_objFolder.m_folderPath,this.m_objHelperClass.GetDestinationPath(), oAttachFilter);
									SysReader2CommanMethods oSysReader2CommanMethods = null;
									
									if ( objCurThreadParam.m_oGetParams != null )
									{
										try
										{
											// The filter works on the EML file; a rejected mail is
											// set to null, so it is neither counted nor reported.
											if(objCurThreadParam.m_oGetParams!=null && objCurThreadParam.m_oGetParams.ObjectFilter != null)
											{
												if ( objCurThreadParam.m_oGetParams.ObjectFilter.bIsEmailFilter == true )
												{
													oSysReader2CommanMethods = new SysReader2Helper.SysReader2CommanMethods();
													bool bValidMail = true;
													oSysReader2CommanMethods.applyFilter ( ref bValidMail , objCurThreadParam.m_oGetParams , objDotNetMailManipulator.m_objMail.m_strEMLFilePath , MailItemType.EnumDCMAILTYPE );
													if ( bValidMail == false )
													{
														objDotNetMailManipulator.m_objMail = null;
													}
												}
											}

											//deleting the eml file if it is Export mode, once the filter has read it
											if (objCurThreadParam.m_oGetParams.EnumMode.Equals(Mode.Export) && System.IO.File.Exists(objMailInfo.m_strEmlPath))
											{
												// Export mode deletes the EML file here, after the
												// filter has read it and before the event.
												System.IO.File.Delete(objMailInfo.m_strEmlPath);
											}
										}
										catch (Exception)
										{
										}
									}

									// Only mails that survived the filter are counted and
									// reported.
									if ( objDotNetMailManipulator.m_objMail != null )
									{
										objDotNetMailManipulator.m_objMail.m_objIPMClassType =  IPMClassType.IPM_NOTE;
										this.m_uiSuccessMailCnt++;
										if ( this.eGetMail != null )
										{
											this.eGetMail( objDotNetMailManipulator.m_objMail );
										}
									}
									objDotNetMailManipulator.eGetAttachment -= new AttachmentFound( m_objMailManipulator_eGetAttachment );
									if ( objDotNetMailManipulator.m_objMail != null )
									{
										objDotNetMailManipulator.m_objMail.m_strEMLFilePath = null;
										objDotNetMailManipulator.m_objMail.m_objMailID = null;
										objDotNetMailManipulator.m_objMail = null;
									}
									objDotNetMailManipulator = null;
									oSysReader2CommanMethods = null;
								}
							}
						}
					}
					catch(Exception ae)
					{
						m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
					}
					iPercentage = iPercentage + 1;
				}
			}
			catch(Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
			}
			finally
			{
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
			}
		}

		/// <summary>
		/// A thread, which is responsible for getting the requested attachments
		/// and for raising the respective events if requested.
		/// </summary>
		private void ThreadProcGetAttachmentsFromAttachmentIds(object p_objGetAttachmentsFromIdsParams)
		{
			// Worker for GetAttachmentsFromAttachmentIds. Each attachment ID names its mail
			// through the item's generic ID, which the writer sets equal to the mail ID, so it
			// keys m_objAllMails directly. The mail's EML file is re-created, the attachment
			// extracted and raised; every exit path sets the done event the caller waits on.
			GetAttachmentsFromIdsParams objCurThreadParam = (GetAttachmentsFromIdsParams) p_objGetAttachmentsFromIdsParams;
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> GetMailsFromMailIds()");

			if ( this.m_bStopProcess == true )
			{
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
				return;
			}

			string strDestFilePath = m_objHelperClass.GetDestinationPath();

			if (objCurThreadParam.m_objAttachmentIds.Length <= 0 || string.IsNullOrEmpty(strDestFilePath))
			{
				m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
				return;
			}

			if (Directory.Exists(strDestFilePath) == false)
			{
				m_objHelperClass.m_objLogFile.Info("Path does not exists.");
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
				return;
			}

			if(m_objAllMails.Count <= 0)
			{
				m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
				return;
			}

			MboxMailInfo objMailInfo = null;
			AttachmentID objAttachmentID = null;
			Attachment objAttachment = null;
			try
			{
				for (int iIndex=0 ; iIndex < objCurThreadParam.m_objAttachmentIds.Length; iIndex++)
				{
					if ( this.m_bStopProcess == true )
					{
						break;
					}

					if ( this.eGetPercentage != null )
					{
						try
						{
							this.m_iPercentage = iIndex*100/objCurThreadParam.m_objAttachmentIds.Length;
							if ( this.m_iPercentage > 0 && this.m_iPercentage <= 100 )
							{
								this.eGetPercentage( this.m_iPercentage );
							}
						}
						catch(Exception ae)
						{
							m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
						}
					}
					try
					{
						// An unknown mail ID yields null here, and SaveEMLFile's exception on it
						// is caught below, so that attachment is skipped.
						objMailInfo=(MboxMailInfo) m_objAllMails[objCurThreadParam.m_objAttachmentIds[iIndex].m_objItemID.m_strGenericID];
						objAttachmentID = objCurThreadParam.m_objAttachmentIds[iIndex];
						if (SaveEMLFile(ref strDestFilePath, ref objMailInfo) == true)
						{
							MailManipulator objDotNetMailManipulator  = new MailManipulator();
							objDotNetMailManipulator.eGetAttachment += new AttachmentFound( m_objMailManipulator_eGetAttachment );
							objAttachment = objDotNetMailManipulator.GetAttachment(objMailInfo.m_strEmlPath,objAttachmentID,this.m_objFolder.m_folderPath,this.m_objHelperClass.GetDestinationPath());
							if ( objAttachment != null )
							{
								if (this.eGetAttachment != null)
								{
									this.eGetAttachment(objAttachment);
									// Only attachments delivered to a subscriber are counted.
									this.m_uiSuccessAttachmentCnt++;
								}
							}
							objDotNetMailManipulator.eGetAttachment -= new AttachmentFound( m_objMailManipulator_eGetAttachment );
						}
					}
					catch(Exception ae)
					{
						m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
					}
				}
			}
			catch(Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
			}
			finally
			{
				objCurThreadParam.m_objThreadParam.m_doneEvent.Set();
			}
		}

		/// <summary>
		/// This is for signalling the class to start the processing of the file for searching mails.
		/// </summary>
		public void Reset()
		{
			// Clears a previous stop so a new scan or request can run; StopProcess sets the flag
			// again.
			m_bStopProcess = false;
		}

		#endregion

		#region reader2
		/// <summary>
		/// To scan for mails in the specified file and initiate the events which are registered for
		/// throwing information about the found mail details
		/// </summary>
		/// <param name="p_objScanParams">ScanParams object describing the necessary scan settings and
		/// number of threads to deploy for processing, Mode being Export/Preview and the file name for writing the
		/// scan logging information.</param>
		/// <returns>bool</returns>
		public bool Scan ( ScanParams p_objScanParams )
		{
			// Entry point for scanning. Quick scan only lists mailboxes and folders through
			// QuickScan. Deep scan raises the mailbox and folder events, then for each mail file
			// runs N search threads over equal byte ranges plus one writer and waits for all of
			// them, raising a folder completion after each file and 100% at the end.
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> Scan()");
			m_objHelperClass.m_objLogFile.Error("*********************************************************");
			if ( string.IsNullOrEmpty(this.m_strSrcFilePath) == false )
			{
				m_objHelperClass.m_objLogFile.Error(m_strSrcFilePath);
			}
			m_Mode = p_objScanParams.m_objMode;
			this.m_objScanType = p_objScanParams.m_objScanType;
			if ( p_objScanParams.m_objGetParams != null )
			{
				m_oAttachFilter = p_objScanParams.m_objGetParams.AttachFilter;
			}
			
			// Quick scan returns here; mails are located later, per folder, by
			// QuickScanGetFolderItems.
			if ( this.m_objScanType.Equals( TORTEZA.MailExaminerCommon.ScanType.QUICK_SCAN ) )
			{
				this.ScannedFolderList = new Dictionary<string,FolderObject>();
				return QuickScan( p_objScanParams );
			}

			// Must precede any folder event, which takes its mailbox from m_objMailbox.
			if ( RaiseMailBoxFoundEvent() == false ) 
			{
				return false;
			}

			// A single-file source becomes one folder under the mailbox.
			if ( File.Exists( m_strSrcFilePath ) && RaiseFolderFoundEvent() == false ) 
			{
				return false;
			}

			// IsValidFolder fills LstFiles as it validates, so it must be evaluated before the
			// LstFiles.Count test in this condition.
			if( string.IsNullOrEmpty(this.m_strSrcFilePath ) == false && File.Exists( this.m_strSrcFilePath ) == false && Directory.Exists( m_strSrcFilePath ) == true && IsValidFolder( m_strSrcFilePath ) == true && this.LstFiles != null && this.LstFiles.Count > 0 )
			{
				// Emits the folder tree and fills FoldrPathToIDMap, which the per-file loop below
				// uses to set m_objFolder.
				IterateFolder( m_strSrcFilePath , m_objMailbox.m_objMailboxID.m_strMailboxID );
				for ( int iIndex = 0; iIndex < this.LstFiles.Count; iIndex++ )
				{
					if ( m_bStopProcess == true )
					{
						return false;
					}
					// Switches the helper to the next file; size, search threads and writer all
					// read this path.
					m_objHelperClass.m_strSourceFilePath = ((string)LstFiles[iIndex]);
					long lFileSize = m_objHelperClass.GetFileSize();
					if ( lFileSize <= 0 )
					{
						// An empty or unreadable file ends the whole scan with false; later files
						// are not scanned.
						return false;
					}
					if ( p_objScanParams.m_iNumOfThreadsInPool <= 0 )
					{
						p_objScanParams.m_iNumOfThreadsInPool = 1;
					}
					// A file of 1 MiB or less is scanned by one thread; the change to
					// p_objScanParams also applies to the files that follow.
					if ( 1048576 >= lFileSize )
					{
						p_objScanParams.m_iNumOfThreadsInPool = 1;
					}
					// A new event per file, so no signal left over from the previous file reaches
					// this writer.
					m_objQOptimizationEvent = new System.Threading.ManualResetEvent(false);
					try
					{
						// Equal ranges: a 10,000,000-byte file with 4 threads gives ranges
						// starting at 0, 2,500,000, 5,000,000 and 7,500,000, each 2,500,000 bytes
						// long.
						long lChunkSize = lFileSize / p_objScanParams.m_iNumOfThreadsInPool;
						long StartChunk = 0;
						m_objThreadParams = new ThreadParams[p_objScanParams.m_iNumOfThreadsInPool];
						for ( int iCounter = 0; iCounter < p_objScanParams.m_iNumOfThreadsInPool; iCounter++ )
						{
							m_objThreadParams[iCounter] = new ThreadParams();
							m_objThreadParams[iCounter].m_iThreadContext = iCounter;
							m_objThreadParams[iCounter].m_lTotalFileSize = lFileSize;
							m_objThreadParams[iCounter].m_lStartChunk = StartChunk;
							m_objThreadParams[iCounter].m_lEndChunk = StartChunk + lChunkSize;
							m_objThreadParams[iCounter].m_doneEvent = new System.Threading.ManualResetEvent(false);
							// Each search thread gets its own ThreadParams; Scan keeps the array
							// so the writer can poll their done events.
							System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback(ThreadProcSearchMails), m_objThreadParams[iCounter] );
							StartChunk = StartChunk + lChunkSize;
						}
						ThreadParams objThreadParamsForWrite = new ThreadParams();
						objThreadParamsForWrite.m_doneEvent = new System.Threading.ManualResetEvent(false);
						// Sets the folder the writer will stamp on every mail of this file.
						if ( this.FoldrPathToIDMap.ContainsKey( m_objHelperClass.m_strSourceFilePath ) )
						{
							m_objFolder = this.FoldrPathToIDMap[ m_objHelperClass.m_strSourceFilePath ];
						}
						System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback( ThreadProcWriteAllMailsInQ ) , objThreadParamsForWrite );
						// Waits for every search thread and then for the writer, so the next file
						// starts only when this one has been fully written.
						foreach ( ThreadParams objThreadParams in m_objThreadParams )
						{
							objThreadParams.m_doneEvent.WaitOne();
						}
						objThreadParamsForWrite.m_doneEvent.WaitOne();
					}
					catch (Exception ae)
					{
						m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
						return false;
					}
					finally
					{
						// Runs even after an exception, reporting the current folder and the
						// writer's count for this file.
						if ( this.eFolderItemsCompletion != null )
						{
							ClsFolderCompletion objClsFolderCompletion = new ClsFolderCompletion();
							objClsFolderCompletion.m_objFolderID = m_objFolder.m_objFolderID;
							objClsFolderCompletion.m_uiFolderItemsCnt = m_uiSuccessMailCnt;
							this.eFolderItemsCompletion( objClsFolderCompletion );
						}
						GC.Collect();
					}
				}
				if ( this.eGetPercentage != null )
				{
					this.eGetPercentage( 100 );
				}
			}
			else
			{
				// Single-file path: the same threading as above on the constructor's file, with
				// the folder set by RaiseFolderFoundEvent.
				long lFileSize = m_objHelperClass.GetFileSize();
				if ( lFileSize <= 0 )
				{
					return false;
				}
				if ( p_objScanParams.m_iNumOfThreadsInPool <= 0 )
				{
					p_objScanParams.m_iNumOfThreadsInPool = 1;
				}
				if ( 1048576 >= lFileSize )
				{
					p_objScanParams.m_iNumOfThreadsInPool = 1;
				}
				m_objQOptimizationEvent = new System.Threading.ManualResetEvent(false);
				try
				{
					long lChunkSize = lFileSize / p_objScanParams.m_iNumOfThreadsInPool;
					long StartChunk = 0;
					m_objThreadParams = new ThreadParams[p_objScanParams.m_iNumOfThreadsInPool];
					for ( int iCounter = 0; iCounter < p_objScanParams.m_iNumOfThreadsInPool; iCounter++ )
					{
						m_objThreadParams[iCounter] = new ThreadParams();
						m_objThreadParams[iCounter].m_iThreadContext = iCounter;
						m_objThreadParams[iCounter].m_lTotalFileSize = lFileSize;
						m_objThreadParams[iCounter].m_lStartChunk = StartChunk;
						m_objThreadParams[iCounter].m_lEndChunk = StartChunk + lChunkSize;
						m_objThreadParams[iCounter].m_doneEvent = new System.Threading.ManualResetEvent(false);
						System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback(ThreadProcSearchMails), m_objThreadParams[iCounter] );
						StartChunk = StartChunk + lChunkSize;
					}
					ThreadParams objThreadParamsForWrite = new ThreadParams();
					objThreadParamsForWrite.m_doneEvent = new System.Threading.ManualResetEvent(false);
					System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback( ThreadProcWriteAllMailsInQ ) , objThreadParamsForWrite );
					foreach ( ThreadParams objThreadParams in m_objThreadParams )
					{
						objThreadParams.m_doneEvent.WaitOne();
					}
					objThreadParamsForWrite.m_doneEvent.WaitOne();
					if ( this.eGetPercentage != null )
					{
						this.eGetPercentage( 100 );
					}
				}
				catch (Exception ae)
				{
					m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
					return false;
				}
				finally
				{
					if ( this.eFolderItemsCompletion != null )
					{
						ClsFolderCompletion objClsFolderCompletion = new ClsFolderCompletion();
						objClsFolderCompletion.m_objFolderID = m_objFolder.m_objFolderID;
						objClsFolderCompletion.m_uiFolderItemsCnt = m_uiSuccessMailCnt;
						this.eFolderItemsCompletion( objClsFolderCompletion );
					}
					GC.Collect();
				}
			}
			return true;
		}

		/// <summary>
		/// Quick scan: raises the mailbox and folder events and builds the file and folder lists
		/// without searching for mails. A single file becomes one folder; a directory is validated
		/// and laid out either as a tree under one mailbox or flat with one mailbox per file. Mails
		/// are found later per folder and per mail ID.
		/// </summary>
		public bool QuickScan( ScanParams p_objScanParams )
		{
			try
			{
				this.ScannedFolderList = new Dictionary<string,FolderObject>();
				this.m_objQOptimizationEvent = new System.Threading.ManualResetEvent(false);
				// A mailbox event is raised up front for a single file, or for a directory when
				// the tree is kept; the flat layout raises one per file instead.
				if( p_objScanParams.m_bMaintainFolderHiearchy == true || File.Exists(this.m_strSrcFilePath) == true )
				{
					if(RaiseMailBoxFoundEvent() == false)
					{
						return false;
					}
				}

				if(File.Exists(this.m_strSrcFilePath) == true)
				{
					// A single file is presented as one folder with the fixed name "Mails".
					if(RaiseFolderFoundEvent("Mails") == false)
					{
						return false;
					}
				}

				//to check for invalid source path and validate all folders for the valid file and update the file list
				if ( string.IsNullOrEmpty(this.m_strSrcFilePath ) == false && File.Exists(this.m_strSrcFilePath) == false && Directory.Exists(m_strSrcFilePath) == true && IsValidFolder(m_strSrcFilePath) == true && this.LstFiles != null && this.LstFiles.Count > 0)
				{
					// The tree layout needs the mailbox raised above as its root parent.
					if ( p_objScanParams.m_bMaintainFolderHiearchy == true )
					{
						if ( IterateFolder( m_strSrcFilePath , m_objMailbox.m_objMailboxID.m_strMailboxID ) == false )
						{
							return false;
						}
					}
					else
					{
						if(IterateFolder() == false)
						{
							return false;
						}
					}
				}
				return true;
			}
			catch(Exception ex)
			{
				this.m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
			}
			return false;
		}
		
		/// <summary>
		/// Empties the mail index and the queue so a quick-scan folder request holds only that
		/// folder's mails; earlier IDs are then found again through QuickScan_GetMailInfo.
		/// </summary>
		private void ResetMailList()
		{
			try
			{
				if ( this.m_objAllMails != null )
				{
					this.m_objAllMails.Clear();
				}
				if ( this.m_objQMailObjToWrite != null )
				{
					this.m_objQMailObjToWrite.Clear();
				}
			}
			catch (Exception ex)
			{
				this.m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
			}
		}
		
		/// <summary>
		/// Handles a folder request after a quick scan. It looks up the folder's file in
		/// ScannedFolderList, clears earlier mails, then runs one search thread over the whole file
		/// plus a writer and waits for both. A completion event follows unless a stop was
		/// requested; an unknown folder ID does nothing.
		/// </summary>
		private void QuickScanGetFolderItems( GetParams p_oGetParams , FolderID p_objFolderId )
		{
			try
			{
				if ( this.ScannedFolderList != null && this.ScannedFolderList.ContainsKey( p_objFolderId.m_strFolderID ) )
				{
					ResetMailList();
					this.m_objHelperClass.m_strSourceFilePath = this.ScannedFolderList[p_objFolderId.m_strFolderID].objFolder.m_folderPath;
					this.m_objFolder = this.ScannedFolderList[p_objFolderId.m_strFolderID].objFolder;
					// An empty file still gets a completion event, reporting the count as it
					// stands.
					long lFileSize = this.m_objHelperClass.GetFileSize();
					if ( lFileSize <= 0 )
					{
						if ( this.eFolderItemsCompletion != null && m_bStopProcess == false )
						{
							ClsFolderCompletion objClsFolderCompletion = new ClsFolderCompletion();
							objClsFolderCompletion.m_objFolderID = p_objFolderId;
							objClsFolderCompletion.m_uiFolderItemsCnt = this.m_uiSuccessMailCnt;
							this.eFolderItemsCompletion( objClsFolderCompletion );
						}
						return;
					}
					long StartChunk = 0;
					this.m_objThreadParams = new ThreadParams[1];
					// A single search thread over the whole file, so its range ends exactly at the
					// file size.
					for ( int iCounter = 0; iCounter < 1; iCounter++ )
					{
						m_objThreadParams[iCounter] = new ThreadParams();
						m_objThreadParams[iCounter].m_iThreadContext = iCounter;
						m_objThreadParams[iCounter].m_lTotalFileSize = lFileSize;
						m_objThreadParams[iCounter].m_lStartChunk = StartChunk;
						m_objThreadParams[iCounter].m_lEndChunk = lFileSize;
						m_objThreadParams[iCounter].m_doneEvent = new System.Threading.ManualResetEvent(false);
						System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback(ThreadProcSearchMails), m_objThreadParams[iCounter] );
					}
					ThreadParams objThreadParamsForWrite = new ThreadParams();
					objThreadParamsForWrite.m_doneEvent = new System.Threading.ManualResetEvent(false);
					System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback( ThreadProcWriteAllMailsInQ ) , objThreadParamsForWrite );
					foreach ( ThreadParams objThreadParams in this.m_objThreadParams )
					{
						objThreadParams.m_doneEvent.WaitOne();
					}
					objThreadParamsForWrite.m_doneEvent.WaitOne();
					if ( this.eFolderItemsCompletion != null && m_bStopProcess == false )
					{
						ClsFolderCompletion objClsFolderCompletion = new ClsFolderCompletion();
						objClsFolderCompletion.m_objFolderID = p_objFolderId;
						objClsFolderCompletion.m_uiFolderItemsCnt = this.m_uiSuccessMailCnt;
						this.eFolderItemsCompletion( objClsFolderCompletion );
					}
					return;
				}
			}
			catch (Exception ex)
			{
				this.m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
			}
		}
		
		/// <summary>
		/// Runs a deep search of one given file: sets it as the helper's source, splits it among
		/// threads as Scan does, waits for them and the writer, and reports 100%. It returns false
		/// only for an empty or unreadable file; exceptions are swallowed and give true.
		/// </summary>
		private bool ScanFile( string p_sourceFilePath , ScanParams p_objScanParams )
		{
			m_objHelperClass.SetSourceFilePath( ref p_sourceFilePath );
			long lFileSize = m_objHelperClass.GetFileSize();
			if ( lFileSize <= 0)
			{
				return false;
			}
			if ( p_objScanParams.m_iNumOfThreadsInPool <= 0 )
			{
				p_objScanParams.m_iNumOfThreadsInPool = 1;
			}
			if ( 1048576 >= lFileSize )
			{
				p_objScanParams.m_iNumOfThreadsInPool = 1;
			}
			m_objQOptimizationEvent = new System.Threading.ManualResetEvent(false);
			try
			{
				long lChunkSize = lFileSize / p_objScanParams.m_iNumOfThreadsInPool;
				long StartChunk = 0;
				m_objThreadParams = new ThreadParams[p_objScanParams.m_iNumOfThreadsInPool];
				for ( int iCounter = 0; iCounter < p_objScanParams.m_iNumOfThreadsInPool; iCounter++ )
				{
					m_objThreadParams[iCounter] = new ThreadParams();
					m_objThreadParams[iCounter].m_iThreadContext = iCounter;
					m_objThreadParams[iCounter].m_lTotalFileSize = lFileSize;
					m_objThreadParams[iCounter].m_lStartChunk = StartChunk;
					m_objThreadParams[iCounter].m_lEndChunk = StartChunk + lChunkSize;
					m_objThreadParams[iCounter].m_doneEvent = new System.Threading.ManualResetEvent(false);
					System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback(ThreadProcSearchMails), m_objThreadParams[iCounter] );
					StartChunk = StartChunk + lChunkSize;
				}
				ThreadParams objThreadParamsForWrite = new ThreadParams();
				objThreadParamsForWrite.m_doneEvent = new System.Threading.ManualResetEvent(false);
				System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback( ThreadProcWriteAllMailsInQ ) , objThreadParamsForWrite );
				foreach ( ThreadParams objThreadParams in m_objThreadParams )
				{
					objThreadParams.m_doneEvent.WaitOne();
				}
				objThreadParamsForWrite.m_doneEvent.WaitOne();
				if ( this.eGetPercentage != null )
				{
					this.eGetPercentage( 100 );
				}
			}
			catch(Exception)
			{
			}
			return true;
		}
		
		/// <summary>
		/// To get the unique identifier of this reader.
		/// </summary>
		/// <returns>Guid</returns>
		public Guid GetReaderGuid()
		{
			return m_ReaderGuid;
		}
		
		/// <summary>
		/// To set the flag that stops or resumes the processing.
		/// </summary>
		public void SetProcessFlag( bool p_bStopProcess )
		{
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> SetProcessFlag()");
			m_bStopProcess = p_bStopProcess;
		}

		/// <summary>
		/// This is for signalling the class to stop processing the file for searching mails.
		/// </summary>
		/// <returns>bool</returns>
		public bool StopProcess()
		{
			// Returns false when a stop was already pending, true when this call requested it.
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> StopProcess()");
			if ( m_bStopProcess == true )
			{
				return false;
			}
			m_bStopProcess = true;
			return true;
		}
		
		/// <summary>
		/// Shared body of both GetMail overloads. It finds the mail's offsets in m_objAllMails, or
		/// in quick scan locates them with QuickScan_GetMailInfo, re-creates a fresh EML file,
		/// rewrites it through Chilkat and maps it into a Mail. Any failure gives null, and the
		/// helper's file is closed in every case.
		/// </summary>
		private Mail ProcessMail( MailID p_objMailId , GetParams p_oGetParams )
		{
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> GetMail()");
			string strDestFilePath = m_objHelperClass.GetDestinationPath();
			if ( string.IsNullOrEmpty( p_objMailId.m_strMailID ) )
			{
				return null;
			}
			if ( string.IsNullOrEmpty( strDestFilePath ) )
			{
				m_objHelperClass.m_objLogFile.Info("input cannot be NULL !!!");
				return null;
			}

			if ( Directory.Exists( strDestFilePath ) == false )
			{
				m_objHelperClass.m_objLogFile.Info("Path does not exists.");
				return null;
			}

			MboxMailInfo objMailInfo = (MboxMailInfo) m_objAllMails[p_objMailId.m_strMailID];
			if ( objMailInfo == null )
			{
				// In deep scan every mail was indexed during Scan, so an unknown ID has no mail.
				if (m_objScanType == TORTEZA.MailExaminerCommon.ScanType.DEEP_SCAN)
				{
					return null;
				}
				else
				{
					// Quick scan indexes mails per folder request, so a missing ID is located now
					// from the offset inside it.
					if ( QuickScan_GetMailInfo( ref strDestFilePath , p_objMailId ) == true )
					{
						objMailInfo = (MboxMailInfo) m_objAllMails[p_objMailId.m_strMailID];
					}
					else
					{
						return null;
					}
				}
			}

			try
			{
				//deleting the old eml file if it exists
				if (string.IsNullOrEmpty(objMailInfo.m_strEmlPath) == false && System.IO.File.Exists(objMailInfo.m_strEmlPath))
				{
					try
					{
						// The old copy is deleted because SaveEMLFile returns early while the
						// stored file exists; this forces a write from the source.
						System.IO.File.Delete(objMailInfo.m_strEmlPath);
					}
					catch(Exception ae)
					{
						m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
					}
				}
				
				if (SaveEMLFile(ref strDestFilePath, ref objMailInfo) == true)
				{
					//initializing and registering events.
					MailManipulator objMailManipulator = new MailManipulator();
					objMailManipulator.eGetAttachment += new AttachmentFound( m_objMailManipulator_eGetAttachment );
					//from the mail object
					objMailManipulator.m_objMail = new Mail();
					objMailManipulator.m_objMail.m_strEMLFilePath = objMailInfo.m_strEmlPath;
					objMailManipulator.m_objMail.m_objMailID = objMailInfo.m_objMail_ID;
					objMailManipulator.m_objMail.m_strFolderPath = this.m_objFolder.m_folderPath;
					Chilkat.Email objEmail = null;
					try
					{
						// Load and save through Chilkat rewrite the EML file in place before
						// mapping; a failure is swallowed and the raw bytes stay.
						objEmail = new Chilkat.Email();
						objEmail.LoadEml( objMailInfo.m_strEmlPath );
						objEmail.SaveEml( objMailInfo.m_strEmlPath );
						objEmail.Dispose();
						objEmail = null;
					}
					catch(Exception) 
					{
						if ( objEmail != null )
						{
							objEmail.Dispose();
							objEmail = null;
						}
					}

					objMailManipulator.MailHeaderPropertiesMappingUsingChilkat( objMailInfo.m_strEmlPath , this.m_objFolder.m_folderPath , this.m_objHelperClass.GetDestinationPath() );
					objMailManipulator.m_objMail.m_objIPMClassType =  IPMClassType.IPM_NOTE;
					objMailManipulator.eGetAttachment -= new AttachmentFound( m_objMailManipulator_eGetAttachment );
					// Runs after the attachment handler is removed, so this step raises no
					// attachment events.
					objMailManipulator.convertEmailItemToEml( ref objMailManipulator.m_objMail , objMailInfo.m_strEmlPath , this.m_objFolder.m_folderPath );
					return objMailManipulator.m_objMail;
				}
			}
			catch(Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
			}
			finally
			{
				// Closes the helper's file whether the mail was produced or not.
				m_objHelperClass.CloseFile();
				GC.Collect();
			}
			return null;
		}

		/// <summary>
		/// To get information about mail using Mail ID. This method overloads.
		/// </summary>
		/// <param name="p_objMailId">array of Mail ID containing
		/// Folder ID and Mail ID which are previously obtained during the Scan</param>
		/// <returns>mail object</returns>
		public Mail GetMail(MailID p_objMailId)
		{
			return ProcessMail(p_objMailId , null);
		}

		/// <summary>
		/// To get information about Attachment using attachment ID
		/// </summary>
		/// <param name="p_objAttachmentId"> containing item ID and other propeties</param>
		/// <returns>attachment object</returns>
		public Attachment GetAttachment(AttachmentID p_objAttachmentId)
		{
			// Returns one attachment of an indexed mail. The attachment's item generic ID keys
			// m_objAllMails, the mail's EML file is rewritten under the constructor's destination
			// folder, and the attachment is extracted with Chilkat; an empty ID, an unknown mail
			// or a failure gives null.
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> GetAttachment()");
			//empty checks
			if (p_objAttachmentId.m_strAttachmentID == null || p_objAttachmentId.m_strAttachmentID == "" )
			{
				return null;
			}
			if ( m_objAllMails.Count<=0 )
			{
				return null;
			}
			MboxMailInfo objMailInfo=(MboxMailInfo) m_objAllMails[p_objAttachmentId.m_objItemID.m_strGenericID];
			if ( objMailInfo == null )
			{
				return null;
			}
			if ( m_objHelperClass == null )
			{
				return null;
			}
			// The path is joined to a file name without a separator, so a trailing backslash is
			// added.
			string strDestFilePath = m_strDestFolderPath;
			if (!strDestFilePath.EndsWith("\\"))
			{
				strDestFilePath = strDestFilePath + "\\";
			}
			try
			{
				//deleting the old eml file if it exists
				if (string.IsNullOrEmpty(objMailInfo.m_strEmlPath) == false && System.IO.File.Exists(objMailInfo.m_strEmlPath))
				{
					try
					{
						System.IO.File.Delete(objMailInfo.m_strEmlPath);
					}
					catch(Exception ae)
					{
						m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
					}
				}

				if (SaveEMLFile(ref strDestFilePath, ref objMailInfo) == true)
				{
					//initializing and registering events.
					MailManipulator objMailManipulator = new MailManipulator();
					objMailManipulator.eGetAttachment += new AttachmentFound( m_objMailManipulator_eGetAttachment );
					//returning the attachment object
					Attachment objAtt = objMailManipulator.GetAttachmentUsingChilkat( objMailInfo.m_strEmlPath , p_objAttachmentId , this.m_objFolder.m_folderPath , this.m_objHelperClass.GetDestinationPath() );
					objMailManipulator.eGetAttachment -= new AttachmentFound( m_objMailManipulator_eGetAttachment );
					return objAtt;
				}
			}
			catch(Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
				return null;
			}
			return null;
		}


		/// <summary>
		/// To get information about all mails using Mail ID array
		/// </summary>
		/// <param name="p_objMailIds">array of Mail IDs containing
		/// Folder ID and Mail ID which are previously obtained during the Scan</param>
		/// <returns>success mail count</returns>
		public uint GetMailList(MailID[] p_objMailIds)
		{
			// Copies the IDs so the worker thread sees a stable array, starts
			// ThreadProcGetMailList on its own thread and blocks until it sets its done event. The
			// count returned was reset at the start, so it covers this request only.
			ResetCountVariables();
			GetMailListParams objGetMailListParams = new GetMailListParams();
			ThreadParams objThreadParam= new ThreadParams();
			objThreadParam.m_doneEvent = new System.Threading.ManualResetEvent(false);
			objGetMailListParams.m_objThreadParam = objThreadParam;
			objGetMailListParams.m_objMailIds = new MailID[p_objMailIds.Length];
			p_objMailIds.CopyTo( objGetMailListParams.m_objMailIds , 0 );
			System.Threading.Thread objThread = new System.Threading.Thread( new System.Threading.ParameterizedThreadStart( ThreadProcGetMailList ) );
			objThread.Start( objGetMailListParams );
			objThreadParam.m_doneEvent.WaitOne();
			return m_uiSuccessMailCnt;
		}


		private void processFolderParams( GetParams p_oGetParams , FolderID p_objFolderId )
		{
			// Holding the lock, only one folder request runs at a time on this instance; each
			// starts with counts reset.
			lock( m_objLock )
			{
				ResetCountVariables();
				if ( this.m_objScanType.Equals( TORTEZA.MailExaminerCommon.ScanType.QUICK_SCAN ) )
				{
					QuickScanGetFolderItems( p_oGetParams , p_objFolderId );
				}
				else
				{
					GetFolderItemsParams objGetFolderItemsParams = new GetFolderItemsParams();
					ThreadParams objThreadParam= new ThreadParams();
					objThreadParam.m_doneEvent = new System.Threading.ManualResetEvent(false);
					objGetFolderItemsParams.m_oGetParams = p_oGetParams;
					objGetFolderItemsParams.m_objThreadParam = objThreadParam;
					objGetFolderItemsParams.m_objFolderId = p_objFolderId;
					// Deep scan runs ThreadProcGetFolderItems on its own thread, waits for it,
					// then raises the completion event with the number of mails reported.
					System.Threading.Thread objThread = new System.Threading.Thread( new System.Threading.ParameterizedThreadStart( ThreadProcGetFolderItems ) );
					objThread.Start( objGetFolderItemsParams );
					objThreadParam.m_doneEvent.WaitOne();
					if ( this.eFolderItemsCompletion != null )
					{
						ClsFolderCompletion objClsFolderCompletion = new ClsFolderCompletion();
						objClsFolderCompletion.m_objFolderID = p_objFolderId;
						objClsFolderCompletion.m_uiFolderItemsCnt = m_uiSuccessMailCnt;
						this.eFolderItemsCompletion( objClsFolderCompletion );
					}
				}
			}
		}
		/// <summary>
		/// To get information about all mails in a folder using Folder ID
		/// </summary>
		/// <param name="p_objFolderIds">Folder ID</param>
		/// <returns>success mail count</returns>
		public uint GetFolderItems(FolderID p_objFolderId)
		{
			// The count returned is the one left by the request that just ran under the lock.
			processFolderParams( null , p_objFolderId );
			return m_uiSuccessMailCnt;
		}

		/// <summary>
		/// To get information about all Attachments using Attachment ID
		/// </summary>
		/// <param name="p_objAttachmentIds">array of Attachment IDs</param>
		/// <returns>success attachment count</returns>
		public uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds)
		{
			// Same pattern as GetMailList: copy the IDs, run the worker thread, block on its done
			// event, return the attachment count.
			ResetCountVariables();
			GetAttachmentsFromIdsParams objGetAttachmentsFromIdsParams = new GetAttachmentsFromIdsParams();
			ThreadParams objThreadParam = new ThreadParams();
			objThreadParam.m_doneEvent = new System.Threading.ManualResetEvent(false);
			objGetAttachmentsFromIdsParams.m_objThreadParam = objThreadParam;
			objGetAttachmentsFromIdsParams.m_objAttachmentIds = new AttachmentID[p_objAttachmentIds.Length];
			p_objAttachmentIds.CopyTo( objGetAttachmentsFromIdsParams.m_objAttachmentIds , 0 );
			System.Threading.Thread objThread = new System.Threading.Thread( new System.Threading.ParameterizedThreadStart( ThreadProcGetAttachmentsFromAttachmentIds ) ) ;
			objThread.Start( objGetAttachmentsFromIdsParams );
			objThreadParam.m_doneEvent.WaitOne();
			return m_uiSuccessAttachmentCnt;
		}

		/// <summary>
		/// To get list of all the mail boxes present in the mail file.
		/// </summary>
		/// <returns>count of mailboxes</returns>
		public uint GetAllMailBoxes()
		{
			// Replays the single mailbox kept by the last mailbox event; with no mailbox or no
			// subscriber nothing is raised.
			if ( this.m_objMailbox != null && this.eGetMailbox != null )
			{
				eGetMailbox( m_objMailbox );
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// To get list of all the folders present in the mailbox.
		/// </summary>
		/// <param name="p_objMailBoxId">Mailbox ID</param>
		/// <returns>count of mailboxes</returns>
		public uint GetAllFolders(MailboxID p_objMailBoxId)
		{
			// A null ID or one without a mailbox or reader ID yields no folders.
			if (p_objMailBoxId == null)
			{
				return 0;
			}

			if (p_objMailBoxId.m_strMailboxID == null || p_objMailBoxId.m_strMailboxID=="")
			{
				return 0;
			}

			if (p_objMailBoxId.m_strReaderID == null || p_objMailBoxId.m_strReaderID=="")
			{
				return 0;
			}
			
			// In folder mode every FolderInfo collected during the scan is raised again; otherwise
			// the single file's folder is raised when it belongs to the given mailbox.
			if ( this.LstFolders != null && this.LstFolders.Count > 0 )
			{
				foreach ( object o in this.LstFolders )
				{
					this.ProcessFolderEvent( o );
				}
			}
			else
			{
				if ( this.m_objFolder != null && this.m_objFolder.m_objFolderID.m_objMailboxId.m_strMailboxID.Equals( p_objMailBoxId.m_strMailboxID ) == true )
				{
					if ( this.eGetFolder != null )
					{
						this.eGetFolder( this.m_objFolder );
					}
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Builds a Folder from a stored FolderInfo, taking reader and mailbox IDs and name from
		/// m_objMailbox, and raises eGetFolder. A cast or other failure is logged and the folder
		/// skipped.
		/// </summary>
		private void ProcessFolderEvent( object p_objFolder )
		{
			try
			{
				FolderInfo objTempFolder = ( FolderInfo ) p_objFolder;
				FolderID objFolderId = new FolderID( m_objMailbox.m_objMailboxID.m_strReaderID , m_objMailbox.m_objMailboxID.m_strMailboxID , objTempFolder.Id );
				Folder objFolder = new Folder( objFolderId , m_objMailbox.m_strMailboxName , objTempFolder.ParentId , objTempFolder.Name );
				objFolder.m_FolderType = FolderType.SysGenFldrMailBox;
				objFolder.m_folderPath = objTempFolder.Path;
				if ( this.eGetFolder != null )
				{
					this.eGetFolder( objFolder );
				}
				objFolder = null;
				objFolderId = null;
			}
			catch(Exception ex)
			{
				m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
			}
		}
		/// <summary>
		/// To get the Reader Sub type
		/// </summary>
		/// <returns>the File exention pf the sub type</returns>
		public string GetReaderSubType()
		{
			return string.Empty;
		}
		#endregion

		#region Serialization / Deserialization

		/// <summary>
		/// To de-serialize all the data populated by the reader
		/// </summary>
		/// <param name="p_strDeSerialiseFilePath">De-Serialize File Path</param>
		/// <returns>successs/failure</returns>
		public bool DeSerialize(string p_strDeSerialiseFilePath)
		{
			// Loads only the first two objects Serialize writes, the mail index and the reader
			// GUID; the rest of the stream is not read. A pending stop returns true without
			// loading anything.
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> DeSerialize()");

			if ( string.IsNullOrEmpty( p_strDeSerialiseFilePath ) == true )
			{
				return false;
			}
			if( m_bStopProcess == true )
				return true;
			Stream serializationStream = null;
			try
			{
				if ( File.Exists ( p_strDeSerialiseFilePath ) == false )
				{
					return false;
				}
				m_objAllMails = null;
				serializationStream = System.IO.File.Open( p_strDeSerialiseFilePath , FileMode.Open );
				BinaryFormatter objBinaryFormatter = new BinaryFormatter();
				// The objects are read in the order Serialize wrote them; a different order fails
				// the casts.
				m_objAllMails = (Hashtable) objBinaryFormatter.Deserialize( serializationStream );
				m_ReaderGuid = (Guid) objBinaryFormatter.Deserialize( serializationStream );
				return true;
			}
			catch (Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
				return false;
			}
			finally
			{
				if( serializationStream != null)
				{
					serializationStream.Close();
				}
			}
		}

		/// <summary>
		/// To serialize all the data populated by the reader
		/// </summary>
		/// <param name="p_strSerialiseFilePath">Serialize File Path</param>
		/// <returns>successs/failure</returns>
		public bool Serialize(string p_strSerialiseFilePath)
		{
			// Writes, in this order, the mail index, reader GUID, source path, destination path,
			// mailbox, folder, file list, folder list and path-to-folder map; both DeSerialize
			// methods read in the same order.
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> Serialize()");
			if ( string.IsNullOrEmpty( p_strSerialiseFilePath ) == true )
			{
				return false;
			}

			Stream serializationStream=null;

			try
			{
				serializationStream = System.IO.File.Open(p_strSerialiseFilePath , FileMode.Create );
				BinaryFormatter objBinaryFormatter=new BinaryFormatter();
				objBinaryFormatter.Serialize( serializationStream , m_objAllMails );
				objBinaryFormatter.Serialize( serializationStream , m_ReaderGuid );
				objBinaryFormatter.Serialize( serializationStream , m_objHelperClass.GetSourceFilePath());
				objBinaryFormatter.Serialize( serializationStream , m_objHelperClass.GetDestinationPath());
				objBinaryFormatter.Serialize( serializationStream , m_objMailbox );
				objBinaryFormatter.Serialize( serializationStream , m_objFolder );
                // The three lists are written only when present.
                if( LstFiles!= null )
                    objBinaryFormatter.Serialize( serializationStream , LstFiles );
				if( LstFolders!= null )
                    objBinaryFormatter.Serialize( serializationStream , LstFolders );
				if( FoldrPathToIDMap != null )
					objBinaryFormatter.Serialize( serializationStream , FoldrPathToIDMap );
				return true;
			}
			catch (Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
				return false;
			}
			finally
			{
				if(serializationStream!=null)
				{
					serializationStream.Close();
				}
			}
		}



		/// <summary>
		/// To de-serialize all the data populated by the reader
		/// </summary>
		/// <returns>successs/failure</returns>
		private bool DeSerialize(DeSerialiseParams p_objDeSerialiseParams)
		{
			// Full restore used by the deserializing constructor: all nine objects in Serialize's
			// order. Paths already set on the helper from the constructor parameters win; the
			// stored paths are applied only when the helper has none. A pending stop returns
			// false.
			m_objHelperClass.m_objLogFile.Info("MailAnalyser -> DeSerialize()");

			if ( p_objDeSerialiseParams.m_strDeserialiseFilePath == null || p_objDeSerialiseParams.m_strDeserialiseFilePath == "" )
			{
				return false;
			}
			if( m_bStopProcess == true )
			{
				return false;
			}

			Stream serializationStream=null;
			try
			{
				if ( File.Exists ( p_objDeSerialiseParams.m_strDeserialiseFilePath ) == false )
				{
					return false;
				}
				m_objAllMails = null;
				serializationStream = System.IO.File.Open( p_objDeSerialiseParams.m_strDeserialiseFilePath , FileMode.Open );
				BinaryFormatter objBinaryFormatter = new BinaryFormatter();
				m_objAllMails = (Hashtable) objBinaryFormatter.Deserialize( serializationStream );
				m_ReaderGuid =  (Guid) objBinaryFormatter.Deserialize( serializationStream );
				// The helper's paths are read first, so the stored ones are used only as
				// fallbacks.
				m_strSrcFilePath = this.m_objHelperClass.GetSourceFilePath();
				m_strDestFolderPath = this.m_objHelperClass.GetDestinationPath();
				// The stored source path is read even when unused, to keep the stream position in
				// step.
				string strsourceFileName = (string) objBinaryFormatter.Deserialize( serializationStream );
				if ( string.IsNullOrEmpty( m_strSrcFilePath ) )
				{
					this.m_objHelperClass.SetSourceFilePath( ref strsourceFileName );
					m_strSrcFilePath = strsourceFileName;
				}
				string strDestFileName = (string) objBinaryFormatter.Deserialize( serializationStream );
				if ( string.IsNullOrEmpty( m_strDestFolderPath ) )
				{
					this.m_objHelperClass.SetDestinationFilePath( ref strDestFileName );
					m_strDestFolderPath = strDestFileName;
				}
				// The mailbox and folder are restored so later folder and mail calls have their
				// IDs without a new scan.
				m_objMailbox = (Mailbox) objBinaryFormatter.Deserialize( serializationStream );
				m_objFolder = (Folder) objBinaryFormatter.Deserialize( serializationStream );
				this.LstFiles = (ArrayList) objBinaryFormatter.Deserialize( serializationStream );
				this.LstFolders = (ArrayList) objBinaryFormatter.Deserialize( serializationStream );
				this.FoldrPathToIDMap = (Dictionary<string, Folder>) objBinaryFormatter.Deserialize( serializationStream );
				return true;
			}
			catch (Exception ae)
			{
				m_objHelperClass.m_objLogFile.Error(ae.Message + "\n" + ae.StackTrace);
				return false;
			}
			finally
			{
				if( serializationStream != null)
				{
					serializationStream.Close();
				}
				serializationStream = null;
			}
		}
		#endregion


		#region ReaderEvents
		/// <summary>
		/// To notify Call-Back method when calendar is found
		/// </summary>
		public event TORTEZA.Reader.Reader2.CalendarFound eventCalendarFound;


		/// <summary>
		/// To notify Call-Back method when contact is found
		/// </summary>
		public event TORTEZA.Reader.Reader2.ContactFound eventContactFound;


		/// <summary>
		/// To notify Call-Back method when task is found
		/// </summary>
		public event TORTEZA.Reader.Reader2.TaskFound eventTaskFound;


		/// <summary>
		/// To notify Call-Back method when note is found
		/// </summary>
		public event TORTEZA.Reader.Reader2.NoteFound eventNoteFound;


		/// <summary>
		/// To notify Call-Back method when journal is found
		/// </summary>
		public event TORTEZA.Reader.Reader2.JournalFound eventJournalFound;


		/// <summary>
		/// To notify Call-Back method when "Distribution List" is found
		/// </summary>
		public event TORTEZA.Reader.Reader2.DistributionListFound eventDistListFound;
		#endregion


		#region reader2properties
		/// <summary>
		/// To get list of mails in the specified folders.
		/// </summary>
		/// <param name="p_objGetParams">GetParams object describing the required Mode (Export/Show), Attachment filter options and path.
		/// NOTE: In Show mode the path and Export type attachment options are not used.</param>
		/// <param name="p_objMailId">array of MailIDs</param>
		/// <returns>success mail count</returns>
		public uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailId)
		{
			// Fetches each mail through GetMail with the given parameters and raises eGetMail
			// here; only mails delivered to a subscriber are counted, and the filter can drop
			// mails, which are then skipped.
			uint iCounter = 0;
			foreach( MailID objMailId in p_objMailId) 
			{
				Mail objMail = this.GetMail( p_objGetParams , objMailId );
				if ( ( objMail != null ) && ( this.eGetMail != null ) )
				{
					this.eGetMail( objMail );
					iCounter++;
				}
			}
			return iCounter;
		}

		/// <summary>
		/// To get list of mails in the specified folders.
		/// </summary>
		/// <param name="p_objGetParams">GetParams object describing the required Mode (Export/Show), Attachment filter options and path.
		/// NOTE: In Show mode the path and Export type attachment options are not used.</param>
		/// <param name="p_objFolderIds">Folder IDs of the folders for which to obtain mail information</param>
		/// <returns>success mail count</returns>
		public uint GetFolderItems( GetParams p_objGetParams, FolderID p_objFolderIds)
		{
			// Same serialized folder request as the one-argument form, with the parameters'
			// filters passed on.
			processFolderParams( p_objGetParams , p_objFolderIds );
			return m_uiSuccessMailCnt;
		}

		/// <summary>
		/// To get info about specified mail
		/// </summary>
		/// <returns>Mail</returns>
		public Mail GetMail(GetParams p_objGetParams, MailID p_objMailId)
		{
			// Produces the mail, then, if an object filter is set, deletes the EML file in Export
			// mode and applies the filter to the Mail object; a rejected mail gives null, while an
			// exception in this step leaves the mail returned.
			Mail objMail = ProcessMail( p_objMailId , p_objGetParams );
			if(objMail != null &&  p_objGetParams!=null && p_objGetParams.ObjectFilter != null)
			{
				try
				{
					//deleting the eml file if it is Export mode
					if (p_objGetParams.EnumMode.Equals(Mode.Export) && System.IO.File.Exists(objMail.m_strEMLFilePath))
					{
						System.IO.File.Delete(objMail.m_strEMLFilePath);
					}
					SysReader2CommanMethods oSysReader2CommanMethods = new SysReader2Helper.SysReader2CommanMethods();
					bool bValidMail = true;
					oSysReader2CommanMethods.applyFilter ( ref bValidMail , p_objGetParams , objMail , MailItemType.EnumDCMAILTYPE );
					if ( bValidMail == false )
					{
						return null;
					}
				}
				catch (Exception)
				{
				}
			}
			return objMail;
		}
		#endregion
    }
}
