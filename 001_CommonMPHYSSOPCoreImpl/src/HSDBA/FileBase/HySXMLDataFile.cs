/*
 * Manages one XML data file as a locked transaction that uses a ".tmp" working file and an ".old"
 * backup next to the data file. A caller locks the instance, then either reads through GetRootNode
 * or builds content through CreateRoot or GetRootNodeForUpdate plus CreateElement. Save writes the
 * edits to the ".tmp" file and queues a commit step, while Delete only queues a deletion. Commit
 * runs the queued step, which is the point where the data file actually changes, and Unlock drops
 * the lock and all cached reader and writer state. The lock, reader, writer, update root and
 * queued step are all held in fields shared across these calls.
 */
using System;
using System.IO;
using CommonMP.HYSSOP.CoreImpl.HSTools;

namespace CommonMP.HYSSOP.CoreImpl.HSDBA.FileBase
{
    public class HySXMLDataFile
    {
        /// <summary>
        /// Only stores the path. No file is opened or checked until a lock, read or update call
        /// needs it.
        /// </summary>
        public HySXMLDataFile(string csDataFilePath)
        {
            m_csDataFilePath = csDataFilePath;
        }
		private HySXMLDataFile()
        {
        }

        /// <summary>
        /// A second Lock on the same instance fails instead of nesting. The lock file is requested
        /// in FOR_MODIFY mode.
        /// </summary>
        public bool Lock()
        {
			if (m_csLockFile != null)
			{
				HySDBALog.WriteOnline(m_csMyClassName, "Lock", "already locked", "DataFilePath", m_csDataFilePath);
				return false;
			}
			
			HySDBALockFile csLockFile = new HySDBALockFile();
			if (!csLockFile.Lock(m_csDataFilePath, HySDBALockFile.LockMode.FOR_MODIFY))
			{
				HySDBALog.WriteOnline(m_csMyClassName, "Lock", "HySDBALockFile.Lock() error",
									  "DataFilePath", m_csDataFilePath);
				return false;
			}
			// The field is set only after a successful lock, so a failed attempt leaves the
			// instance unlocked and Save, Delete and Commit keep refusing.
			m_csLockFile = csLockFile;

            return true;
        }

        /// <summary>
        /// Drops the lock, the cached reader, writer and update root and the queued commit step, so
        /// the next read or update reloads from disk and the next lock commits only its own step. A ".old" or ".tmp" file still present here means an earlier commit did
        /// not finish. It is only logged and left on disk.
        /// </summary>
        public void Unlock()
        {
            if (m_csLockFile != null)
            {
                m_csLockFile.UnLock();
                m_csLockFile = null;
            }
            m_csXmlReader = null;
            m_csXmlWriter = null;
            m_csRootNodeForUpdate = null;
            m_csCommitProc = null;

            string[] csTmpFiles ={ m_csDataFilePath + OLD_FILE_EXTENSION,
                                   m_csDataFilePath + TMP_FILE_EXTENSION };
            foreach(string csPart in csTmpFiles)
            {
                if (File.Exists(csPart))
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "Unlock", "warning: working file remained", "FilePath", csPart);
                }
            }
        }

        /// <summary>
        /// Requires a lock and a writer. A writer exists only after CreateRoot, or after
        /// GetRootNodeForUpdate found a data file. The writer targets the ".tmp" path, so the real
        /// data file is untouched until Commit runs CommitSave.
        /// </summary>
        public bool Save()
        {
            if (m_csLockFile == null)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "Save", "not locked",
									  "DataFilePath", m_csDataFilePath);
                return false;
            }
            if (m_csXmlWriter == null)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "Save", "no data to save",
									  "DataFilePath", m_csDataFilePath);
                return false;
            }

            if (!m_csXmlWriter.Save())
            {
                HySDBALog.WriteOnline(m_csMyClassName, "Save", "XML save error",
									  "DataFilePath", m_csDataFilePath);
                return false;
            }

            // Now data is saved to temp file but not commited.
            m_csCommitProc = CommitSave;

            return true;
        }

        /// <summary>
        /// One commit step, run by Commit. It returns false on failure.
        /// </summary>
        private delegate bool CommitProc();
        /// <summary>
        /// Only checks and queues. Nothing is deleted until Commit. The queued step replaces any
        /// earlier one, so Save followed by Delete commits a deletion, and Delete followed by Save
        /// commits the save.
        /// </summary>
        public bool Delete()
        {
            if (m_csLockFile == null)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "Delete", "not locked",
									  "DataFilePath", m_csDataFilePath);
                return false;
            }

            if (!File.Exists(m_csDataFilePath))
            {
                HySDBALog.WriteOnline(m_csMyClassName, "Delete", "data file not exists",
									  "DataFilePath", m_csDataFilePath);
                return false;
            }

            m_csCommitProc = CommitDelete;

            return true;
        }

		/// <summary>
		/// Succeeds with nothing queued, as in a read-only session. The queued step is not cleared
		/// here, so a second Commit before Unlock runs it again. For a save, the ".tmp" file is
		/// gone by then, so CommitSave logs "data not saved" and returns false.
		/// </summary>
		public bool Commit()
		{
			if (m_csLockFile == null)
			{
				HySDBALog.WriteOnline(m_csMyClassName, "Commit", "not locked",
					"DataFilePath", m_csDataFilePath);
				return false;
			}

			// Note: m_csCommitProc == null means workfile was not created.
			// This should be a normal case, not an error.
			if (m_csCommitProc != null && !m_csCommitProc())
			{
				HySDBALog.WriteOnline(m_csMyClassName, "Commit", "commit error");
				return false;
			}

			return true;
		}

        /// <summary>
        /// Performs three steps. For "a.xml": "a.xml" becomes "a.xml.old", "a.xml.tmp" becomes
        /// "a.xml", and "a.xml.old" is deleted. If the second step fails, the previous content
        /// remains in "a.xml.old" and Unlock logs both leftover files.
        /// </summary>
        private bool CommitSave()
        {
            string csOldFilePath = m_csDataFilePath + OLD_FILE_EXTENSION;
            string csTmpFilePath = m_csDataFilePath + TMP_FILE_EXTENSION;

            if (!File.Exists(csTmpFilePath))
            {
                HySDBALog.WriteOnline(m_csMyClassName, "CommitSave", "data not saved",
									  "DataFilePath", m_csDataFilePath);
                return false;
            }

            // With no existing data file, as on the first save, the backup step is skipped and the
            // ".tmp" file is simply moved into place.
            if (File.Exists(m_csDataFilePath))
            {
                try
                {
                    // A ".old" file left by an earlier unfinished commit takes the FileReplace
                    // branch. Otherwise the data file is moved to ".old".
                    if (File.Exists(csOldFilePath))
                    {
                        HySDBAFileIOWrapper.FileReplace(m_csDataFilePath, csOldFilePath, null);
                    }
                    else
                    {
                        HySDBAFileIOWrapper.FileMove(m_csDataFilePath, csOldFilePath);
                    }
                }
                catch (Exception ex)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "CommitSave", "commit phase1 error",
										  "DataFilePath", m_csDataFilePath, "exception", ex);
                    return false;
                }
            }

            try
            {
                HySDBAFileIOWrapper.FileMove(csTmpFilePath, m_csDataFilePath);
            }
            catch (Exception ex)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "CommitSave", "commit phase2 error",
									  "DataFilePath", m_csDataFilePath, "exception", ex);
                return false;
            }

            // A cleanup failure is only logged, because the new data is already in place and the
            // commit counts as done.
            if (File.Exists(csOldFilePath))
            {
                try
                {
                    HySDBAFileIOWrapper.FileDelete(csOldFilePath);
                }
                catch (Exception ex)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "CommitSave",
                                          "warning: cleanup error",
										  "DataFilePath", m_csDataFilePath, 
										  "exception", ex);
                }
            }

            return true;
        }

        /// <summary>
        /// A failure to delete the ".tmp" file is only a warning. A failure to delete the data file
        /// fails the commit. A data file that is already gone counts as success.
        /// </summary>
        private bool CommitDelete()
        {
            string csTmpFilePath = m_csDataFilePath + TMP_FILE_EXTENSION;

            if (File.Exists(csTmpFilePath))
            {
                try
                {
                    HySDBAFileIOWrapper.FileDelete(csTmpFilePath);
                }
                catch (Exception ex)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "CommitDelete", "warining: tmp file delete error",
										  "filepath", csTmpFilePath, "exception", ex);
                }
            }

            if (File.Exists(m_csDataFilePath))
            {
                try
                {
                    HySDBAFileIOWrapper.FileDelete(m_csDataFilePath);
                }
                catch (Exception ex)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "CommitDelete", "data file delete error",
										  "filepath", m_csDataFilePath, "exception", ex);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Does not require a lock. The reader is created on first use and cached until Unlock, so
        /// later calls return the root that was loaded then. The result is null when the data file
        /// does not exist.
        /// </summary>
        public HySXmlNode GetRootNode()
        {
            if ((m_csXmlReader == null) && File.Exists(m_csDataFilePath))
            {
                m_csXmlReader = new HySXmlReader(m_csDataFilePath);
            }

            if (m_csXmlReader != null)
            {
                return m_csXmlReader.GetRootNode();
            }

            return null;
        }

        /// <summary>
        /// Starts a new document in the ".tmp" writer, so Save replaces the whole file. If an
        /// update root already exists from an earlier CreateRoot or GetRootNodeForUpdate, that root
        /// is returned when the name matches and null otherwise. For example, after
        /// GetRootNodeForUpdate returned "Data", CreateRoot("Data") returns the imported root with
        /// its old children.
        /// </summary>
        public HySXmlNode CreateRoot(string csNodeName)
        {
            // Warning: If GetRootNodeForUpdate() was called before, There's no chance of deleting exists data.
            if (m_csRootNodeForUpdate == null)
            {
                // A writer already created by GetRootNodeForUpdate is reused rather than replaced.
                if (m_csXmlWriter == null)
                {
                    string csTmpFilePath = m_csDataFilePath + TMP_FILE_EXTENSION;

                    m_csXmlWriter = new HySXmlWriter(csTmpFilePath);
                }

                m_csRootNodeForUpdate = m_csXmlWriter.CreateRoot(csNodeName);
            }
            else if (csNodeName != m_csRootNodeForUpdate.GetName())
            {
                HySDBALog.WriteOnline(m_csMyClassName, "CreateRoot", "root name unmatch",
									  "original", m_csRootNodeForUpdate.GetName(),
									  "specified", csNodeName);
                return null;
            }

            return m_csRootNodeForUpdate;
        }

        /// <summary>
        /// Needs a writer from CreateRoot or GetRootNodeForUpdate. Before either call,
        /// m_csXmlWriter is null and this call throws NullReferenceException.
        /// </summary>
        public HySXmlNode CreateElement(string csNodeName)
        {
            return m_csXmlWriter.CreateElement(csNodeName);
        }

        /// <summary>
        /// Returns null when no data file exists, in which case CreateRoot must be used instead.
        /// Otherwise the reader's root is imported into the ".tmp" writer, and edits go to that
        /// copy. The result is cached until Unlock.
        /// </summary>
        public HySXmlNode GetRootNodeForUpdate()
        {
            if (m_csRootNodeForUpdate == null)
            {
                if (!File.Exists(m_csDataFilePath))
                {
                    return null;
                }
                if (m_csXmlReader == null)
                {
                    m_csXmlReader = new HySXmlReader(m_csDataFilePath);
                }
                if (m_csXmlWriter == null)
                {
                    string csTmpFilePath = m_csDataFilePath + TMP_FILE_EXTENSION;

                    m_csXmlWriter = new HySXmlWriter(csTmpFilePath);
                }

                HySXmlNode csAloneNode = m_csXmlReader.GetRootNode();
                // A data file without a root leaves the update root null, but the writer has
                // already been created.
                if (csAloneNode != null)
                {
                    m_csRootNodeForUpdate = m_csXmlWriter.ImportRootNode(csAloneNode, true);
                }
            }

            return m_csRootNodeForUpdate;
        }

        /// <summary>
        /// Returns the first child with the given tag, or null when there is none. The parent must
        /// not be null.
        /// </summary>
        public static HySXmlNode GetSingleChildNode(HySXmlNode csParentNode, string csChildNodeName)
        {
            HySXmlNodeList csChildList = csParentNode.GetChildNodeListByTagName(csChildNodeName);
            if ((csChildList != null) && (csChildList.GetCount() > 0))
            {
                return csChildList.GetNode(0);
            }

            return null;
        }

        /// <summary>
        /// Returns null rather than an empty list when no child matches, so callers must check for
        /// null before iterating.
        /// </summary>
        public static HySXmlNodeList GetChildNodeList(HySXmlNode csParentNode, string csChildNodeName)
        {
            HySXmlNodeList csChildList = csParentNode.GetChildNodeListByTagName(csChildNodeName);
            if ((csChildList != null) && (csChildList.GetCount() > 0))
            {
                return csChildList;
            }

            return null;
        }

        public string GetDataFilePath()
        {
            return m_csDataFilePath;
        }

        /// <summary>
        /// Both suffixes are appended to the full path, so "a.xml" becomes "a.xml.tmp" and
        /// "a.xml.old".
        /// </summary>
        private const string TMP_FILE_EXTENSION = ".tmp";
        private const string OLD_FILE_EXTENSION = ".old";

        private const string m_csMyClassName = "HySXMLDataFile";
		
        private string m_csDataFilePath;

        private HySXmlReader m_csXmlReader;
        private HySXmlWriter m_csXmlWriter;
        private HySXmlNode m_csRootNodeForUpdate;

        private HySDBALockFile m_csLockFile;

        /// <summary>
        /// Null means no step is queued, and Commit then succeeds without touching any file.
        /// </summary>
        private CommitProc m_csCommitProc;
    }
}
