#region IMPORT
using System;
using System.IO;
using TORTEZA.MemoryMappedFiles;
using TORTEZA.SysMessagingItems;
#endregion

namespace TORTEZA.MboxHelper
{
	/// <summary>
	/// Holds the source file and the destination folder of the MBOX reader, and reads the source file.
	/// </summary>
	public class HelperClass
	{
		#region Class Level Variable
		public log4net.ILog m_objLogFile = log4net.LogManager.GetLogger(typeof(HelperClass));
		public string m_strSourceFilePath;
		public string m_strDestinationPath;
		private CFile m_objFile;
		#endregion

		#region Methods
		public void SetSourceFilePath( ref string p_strSourceFilePath )
		{
			m_strSourceFilePath = p_strSourceFilePath;
		}

		public string GetSourceFilePath()
		{
			return m_strSourceFilePath;
		}

		/// <summary>
		/// Sets the destination folder, always ending in a separator: the reader appends file names to it.
		/// </summary>
		public void SetDestinationFilePath( ref string p_strDestinationPath )
		{
			m_strDestinationPath = p_strDestinationPath;
			// Accepts either a backslash or the platform separator as the ending; null or empty is
			// left unchanged.
			if ( string.IsNullOrEmpty( m_strDestinationPath ) == false && !m_strDestinationPath.EndsWith( "\\" ) && !m_strDestinationPath.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
			{
				m_strDestinationPath = m_strDestinationPath + Path.DirectorySeparatorChar;
			}
		}

		public string GetDestinationPath()
		{
			return m_strDestinationPath;
		}

		public string GetNameFromSourceFilePath()
		{
			return GetNameFromSourceFilePath( ref m_strSourceFilePath );
		}

		public string GetNameFromSourceFilePath( ref string p_strPath )
		{
			return Path.GetFileName( p_strPath );
		}

		/// <summary>
		/// Size of the source file, or -1 when there is no such file.
		/// </summary>
		public long GetFileSize()
		{
			if ( string.IsNullOrEmpty( m_strSourceFilePath ) || File.Exists( m_strSourceFilePath ) == false )
			{
				return -1;
			}
			return new FileInfo( m_strSourceFilePath ).Length;
		}

		public bool OpenFile( ref string p_strSourceFilePath )
		{
			// Closes any earlier file first so its stream isn't left open.
			CloseFile();
			m_strSourceFilePath = p_strSourceFilePath;
			m_objFile = new CFile( p_strSourceFilePath );
			return m_objFile.OpenFile();
		}

		/// <summary>
		/// Reads up to p_iSize bytes of the source file from p_lOffset.
		/// </summary>
		public bool ReadData( ref byte[] p_bytData, ref long p_lOffset, ref int p_iSize )
		{
			// Opens lazily from the stored path; if that fails, the stream stays null and the read
			// below returns false.
			if ( m_objFile == null )
			{
				OpenFile( ref m_strSourceFilePath );
			}
			// A negative offset wraps to a huge ulong, which CFile.ReadData rejects.
			return m_objFile.ReadData( out p_bytData, (ulong)p_lOffset, (uint)p_iSize );
		}

		public bool CloseFile()
		{
			if ( m_objFile != null )
			{
				m_objFile.Dispose();
				// Cleared so the next ReadData opens the file again.
				m_objFile = null;
			}
			return true;
		}

		/// <summary>
		/// The offset as a share, in percent, of the source file's size.
		/// </summary>
		public int CalculatePercentage( ref long p_lOffset )
		{
			long lFileSize = GetFileSize();
			// A missing or empty file gives -1 instead of a division by zero.
			if ( lFileSize <= 0 )
			{
				return -1;
			}
			// Multiplies before dividing so integer division doesn't round down to 0: offset 512
			// of 2048 gives 25.
			return (int)( p_lOffset * 100 / lFileSize );
		}
		#endregion
	}

	/// <summary>
	/// Where one mail stands in the MBOX file.
	/// </summary>
	[Serializable]
	public class MboxMailInfo
	{
		public long m_lStartMailOffset;
		public long m_lEndMailOffset;
		public long m_lSize;
		public MailID m_objMail_ID;
		public string m_strEmlPath;

		public void SetProperties( MailID p_objMailID, long p_lStartMailOffset, long p_lEndMailOffset, long p_lSize, string p_strEmlPath )
		{
			m_objMail_ID = p_objMailID;
			m_lStartMailOffset = p_lStartMailOffset;
			m_lEndMailOffset = p_lEndMailOffset;
			m_lSize = p_lSize;
			m_strEmlPath = p_strEmlPath;
		}
	}

	public class ThreadParams
	{
		public System.Threading.ManualResetEvent m_doneEvent;
		public int m_iThreadContext;
		public long m_lTotalFileSize;
		public long m_lStartChunk;
		public long m_lEndChunk;
	}

	public class GetMailListParams
	{
		public ThreadParams m_objThreadParam;
		public MailID[] m_objMailIds;
	}

	public class GetFolderItemsParams
	{
		public ThreadParams m_objThreadParam;
		public TORTEZA.MailExaminerCommon.GetParams m_oGetParams;
		public FolderID m_objFolderId;
	}

	public class GetAttachmentsFromIdsParams
	{
		public ThreadParams m_objThreadParam;
		public AttachmentID[] m_objAttachmentIds;
	}
}

namespace TORTEZA.MemoryMappedFiles
{
	/// <summary>
	/// Reads a file by offset.
	/// </summary>
	public class CFile : IDisposable
	{
		private string m_strFilePath;
		private FileStream m_objFileStream;

		public CFile( string p_strFilePath )
		{
			m_strFilePath = p_strFilePath;
		}

		public bool OpenFile()
		{
			try
			{
				// FileShare.ReadWrite lets other processes keep the file open for reading or
				// writing while it is read here.
				m_objFileStream = new FileStream( m_strFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite );
				return true;
			}
			catch ( Exception )
			{
				return false;
			}
		}

		/// <summary>
		/// The bytes that exist from the offset, up to the size asked; false only when none can be read.
		/// </summary>
		public bool ReadData( out byte[] p_bytData, ulong p_ulOffset, uint p_uiSize )
		{
			p_bytData = null;
			if ( m_objFileStream == null || p_ulOffset >= (ulong)m_objFileStream.Length )
			{
				return false;
			}
			// Takes the smaller of the size asked and the bytes left: length 100, offset 90, size
			// 50 gives 10 bytes.
			int iSize = (int)Math.Min( (ulong)p_uiSize, (ulong)m_objFileStream.Length - p_ulOffset );
			byte[] bytData = new byte[iSize];
			m_objFileStream.Position = (long)p_ulOffset;
			int iRead = 0;
			// Read may return fewer bytes than asked, so loop until the block is full or the
			// stream ends early.
			while ( iRead < iSize )
			{
				int iCount = m_objFileStream.Read( bytData, iRead, iSize - iRead );
				if ( iCount <= 0 )
				{
					break;
				}
				iRead += iCount;
			}
			// Trims the buffer to the bytes actually read, so callers never see unread zeros.
			Array.Resize( ref bytData, iRead );
			p_bytData = bytData;
			return iRead > 0;
		}

		public void Dispose()
		{
			if ( m_objFileStream != null )
			{
				m_objFileStream.Dispose();
				m_objFileStream = null;
			}
		}
	}
}

namespace TORTEZA.Exceptions
{
	/// <summary>
	/// The error a reader raises to its caller, with the message to show.
	/// </summary>
	public class ExceptionHolder : Exception
	{
		public enum READER_NAME_HOLDER
		{
			MBoxConverter
		}

		public string ERROR_MESSAGE;
		public READER_NAME_HOLDER READER_NAME;
	}
}

namespace TORTEZA.SysReader2Helper
{
	using TORTEZA.MailExaminerCommon;

	public class SysReader2CommanMethods
	{
		/// <summary>
		/// Whether the object filter of the parameters admits a mail item.
		/// </summary>
		public void applyFilter( ref bool p_bValid, GetParams p_objGetParams, string p_strEmlPath, MailItemType p_objItemType )
		{
			p_bValid = IsAdmitted( p_objGetParams, p_objItemType );
		}

		public void applyFilter( ref bool p_bValid, GetParams p_objGetParams, Mail p_objMail, MailItemType p_objItemType )
		{
			p_bValid = IsAdmitted( p_objGetParams, p_objItemType );
		}

		private static bool IsAdmitted( GetParams p_objGetParams, MailItemType p_objItemType )
		{
			// With no parameters or no filter, every item passes; otherwise it must be an email
			// filter and a DCMAILTYPE item.
			return p_objGetParams == null || p_objGetParams.ObjectFilter == null || ( p_objGetParams.ObjectFilter.bIsEmailFilter && p_objItemType == MailItemType.EnumDCMAILTYPE );
		}
	}
}
