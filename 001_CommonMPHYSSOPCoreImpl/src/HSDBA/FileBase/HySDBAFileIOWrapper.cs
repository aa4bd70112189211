/*
 * Wraps file and folder operations in a retry loop, so that a short-lived conflict, such as
 * another process holding a file, does not fail the operation at once. Each wrapper makes up to
 * RETRY_COUNTER_MAX attempts. When IsRetryableException accepts an exception, the wrapper logs it
 * and pauses for RETRY_INTERVAL. Any other exception, or one raised on the final attempt, goes
 * straight to the caller. The class holds no mutable state, and each call blocks its thread while
 * it sleeps.
 */
using System;
using System.IO;
using System.Threading;
using System.Runtime;

using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;

using SYSTEM_IO				= System.IO;

namespace CommonMP.HYSSOP.CoreImpl.HSDBA.FileBase
{
public static class HySDBAFileIOWrapper
{
	private const string		m_csMyClassName		= "HySDBAFileIOWrapper";
	
	// フォルダのロック対象例外 + I/O 関連系のエラーはリトライ対象である。
	private static readonly	TimeSpan RETRY_INTERVAL	= new TimeSpan(0, 0, 0, 0, 200);
	/// <summary>
	/// This counts attempts, including the first; the loops count down from it and treat 1 as the
	/// final attempt.
	/// </summary>
	private const			int RETRY_COUNTER_MAX	= 5;
	
	
	//==============
	// File Move
	//==============
	public static void	FileMove(string srcFileName, string dstFileName)
	{
		// At most five attempts with four waits between them, about one second in all; the last
		// attempt's exception is passed on to the caller.
		for (int counter = RETRY_COUNTER_MAX; counter > 0; counter--)
		{
			try
			{
				File.Move(srcFileName, dstFileName);
				return;
			}
			catch (Exception e)
			{
				// The counter > 1 test keeps the final attempt from sleeping, and the bare throw
				// passes its exception on with the original stack trace.
				if (counter > 1 && IsRetryableException(e))
				{
					HySDBALog.WriteOnline(
						m_csMyClassName, "FileMove", "Exception; retry after sleeping",
								"Exception-Type", e.GetType().FullName,
								"SrcFileName", srcFileName,
								"DstFileName", dstFileName);
		
					Thread.Sleep(RETRY_INTERVAL);
				}
				else { throw; }
			}
		}
		
		throw new Exception("FileMove: retry timeout");
		
	}
	
	//==================
	// File Replace
	//==================
	public static void	FileReplace(string srcFileName, string dstFileName, string dstBackupFileName)
	{
		for (int counter = RETRY_COUNTER_MAX; counter > 0; counter--)
		{
			try
			{
				// A missing source or destination raises FileNotFoundException, which is not
				// retried.
				File.Replace(srcFileName, dstFileName, dstBackupFileName);
				return;
			}
			catch (Exception e)
			{
				if (counter > 1 && IsRetryableException(e))
				{
					HySDBALog.WriteOnline(
						m_csMyClassName, "FileReplace", "Exception; retry after sleeping",
								"Exception-Type", e.GetType().FullName,
								"SrcFileName", srcFileName,
								"DstFileName", dstFileName,
								"DstBackupFileName", dstBackupFileName);
		
					Thread.Sleep(RETRY_INTERVAL);
				}
				else { throw; }
			}
		}
		
		throw new Exception("FileReplace: retry timeout");
	}
	
	//==================
	// File Delete
	//==================
	public static void	FileDelete(string fileName)
	{
		for (int counter = RETRY_COUNTER_MAX; counter > 0; counter--)
		{
			try
			{
				// File.Delete raises no error for a file that does not exist, so a file removed by
				// someone else between attempts counts as success.
				File.Delete(fileName);
				return;
			}
			catch (Exception e)
			{
				if (counter > 1 && IsRetryableException(e))
				{
					HySDBALog.WriteOnline(
						m_csMyClassName, "FileDelete", "Exception; retry after sleeping",
								"Exception-Type", e.GetType().FullName,
								"FileName", fileName);
		
					Thread.Sleep(RETRY_INTERVAL);
				}
				else { throw; }
			}
		}
		
		throw new Exception("FileDelete: retry timeout");
	}
		
	//============
	// Create Directory
	//============
	public static void CreateDirectory(string csDirectoryPath)
	{
		for (int counter = RETRY_COUNTER_MAX; counter > 0; counter--)
		{
			try
			{
				// Directory.CreateDirectory succeeds when the folder already exists, so a repeated
				// attempt is harmless.
				Directory.CreateDirectory(csDirectoryPath);
				return;
			}
			catch (Exception e)
			{
				if (counter > 1 && IsRetryableException(e))
				{
					HySDBALog.WriteOnline(
						m_csMyClassName, "CreateDataDirectory", "Exception; retry after sleeping",
								"DataDirectoryPath", csDirectoryPath);
		
					Thread.Sleep(RETRY_INTERVAL);
				}
				else { throw; }
			}
		}
		
		throw new Exception("CreateDataDirectory: retry timeout");
	}
	
	//============
	// Delete Directory
	//============
	
	// for "empty" Directory
	public static void DirectoryDelete(string csDirectoryPath)
	{
		// Non-recursive delete: a folder that still has entries raises IOException, which the
		// overload below rethrows at once.
		DirectoryDelete(csDirectoryPath, false);
	}
	
	public static void DirectoryDelete(string csDirectoryPath,bool recursive)
	{
		for (int counter = RETRY_COUNTER_MAX; counter > 0; counter--)
		{
			try
			{
				Directory.Delete(csDirectoryPath, recursive);
				return;
			}
			catch (Exception e)
			{
				// In a non-recursive delete an IOException is not retried, because a folder that
				// is not empty stays that way while waiting. A recursive delete does retry it,
				// since a file inside may be held open only for a moment.
				if (e is IOException && !recursive)
				{
					throw;
				}
				else if (counter > 1 && IsRetryableException(e))
				{
					HySDBALog.WriteOnline(
						m_csMyClassName, "FileDelete", "Exception; retry after sleeping",
								"Exception-Type", e.GetType().FullName,
								"DirectoryPath", csDirectoryPath);
		
					Thread.Sleep(RETRY_INTERVAL);
				}
				else { throw; }
			}
		}
		
		throw new Exception("FileDelete: retry timeout");
	}
	
	
	//============
	// open a file-stream
	//============
	
	//==========
	// create an instance of SYSTEM_IO.FileStream
	//==========
	public static FileStream NewFileStream(string fileName, FileMode fileMode, FileAccess fileAccess)
	{
		for (int counter = RETRY_COUNTER_MAX; counter > 0; counter--)
		{
			try
			{
				// The caller owns the returned stream and must dispose of it.
				return new FileStream(fileName, fileMode, fileAccess);
			}
			catch (Exception e)
			{
			
				if (counter > 1 && IsRetryableException(e))
				{
					HySDBALog.WriteOnline(
						m_csMyClassName, "NewFileStream", "Exception; retry after sleeping",
							"FileName", fileName,
							"FileMode", fileMode,
							"FileAccess", fileAccess);
		
					Thread.Sleep(RETRY_INTERVAL);
				}
				else { throw; }
			}
		}
		
		throw new Exception("NewFileStream: retry timeout");
	}
	
	/// <summary>
	/// ArgumentException and other errors outside these types return false, so they are thrown on
	/// the first attempt.
	/// </summary>
	private static bool IsRetryableException(Exception ex)
	{
		// UnauthorizedAccessException is retried as well, because a file in use can surface as an
		// access error as well as an IOException.
		// A missing file or folder is not retried: waiting does not bring it back.
		if ((ex is SYSTEM_IO.IOException && !(ex is FileNotFoundException) && !(ex is DirectoryNotFoundException))
			|| ex is UnauthorizedAccessException)
		{
			return true;
		}
		else
		{
			return false;
		}
	
	}
	
}

}
