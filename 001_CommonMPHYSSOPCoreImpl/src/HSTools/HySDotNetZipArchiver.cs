/*
 * Builds a Zip archive from pairs, each joining the entry name to store with the full path of a
 * file or folder on disk. AddEntry collects the pairs in insertion order. Archive then creates the
 * archive file and hands each pair to ArchiveImpl. ArchiveImpl uses FormatEntryName to check the
 * path and mark folders with a trailing slash, then writes the entry with deflate compression. A
 * folder is stored as an empty entry only, so its contents need pairs of their own.
 */
using System.Collections.Generic;
using java.io;
using java.util.zip;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.Interface.HSTools;
namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
    public class HySDotNetZipArchiver : HySArchiver, HySRoot
    {
        /// <summary>
        /// Key is the entry name inside the archive and Value the source path on disk. Duplicate
        /// keys are not filtered here, so a repeated name makes java.util.zip's putNextEntry fail
        /// with a ZipException.
        /// </summary>
        private List<KeyValuePair<HySStringRoot, HySStringRoot>> m_entryList = new List<KeyValuePair<HySStringRoot, HySStringRoot>>();

        /// <summary>
        /// Zip書庫に格納するエントリを追加する
        /// </summary>
        /// <param name="entry">追加するエントリ</param>
        public void AddEntry(KeyValuePair<HySStringRoot, HySStringRoot> entry)
        {
            m_entryList.Add(entry);
        }

        /// <summary>
        /// Zip書庫に格納するエントリを追加する
        /// </summary>
        /// <param name="entries">追加するエントリ群</param>
        public void AddEntry(List<KeyValuePair<HySStringRoot, HySStringRoot>> entries)
        {
            foreach (KeyValuePair<HySStringRoot, HySStringRoot> entry in entries)
            {
                this.AddEntry(entry);
            }
        }

        /// <summary>
        /// Zip書庫に格納するエントリ群を取得する
        /// </summary>
        /// <returns>Zip書庫に格納するエントリ群</returns>
        public List<KeyValuePair<HySStringRoot, HySStringRoot>> GetEntry()
        {
            // Returns a new list, so callers cannot add or remove pending pairs through it; the
            // strings themselves are shared.
            return new List<KeyValuePair<HySStringRoot, HySStringRoot>>(m_entryList);
        }

        /// <summary>
        /// Zip書庫を作成する
        /// </summary>
        /// <param name="archiveFileFullPath">作成するZip書庫のフルパス</param>
        public void Archive(HySStringRoot archiveFileFullPath)
        {
            // The output file is opened before the try block, so a failure here propagates without
            // a log line. An existing file at that path is overwritten.
            FileOutputStream fileOutputStream = new FileOutputStream(archiveFileFullPath.ToString());
            ZipOutputStream zipOutputStream = new ZipOutputStream(fileOutputStream);
            try
            {
                // Entries are written in the order they were added. The first failing entry stops
                // the loop, and finally still closes the partly written archive.
                foreach (KeyValuePair<HySStringRoot, HySStringRoot> entry in m_entryList)
                {
                    ArchiveImpl(ref zipOutputStream, entry);
                }
            }
            catch (ZipException e)
            {
                HySLog.LogOut(HySLog.ONLINE, "HySDotNetZipArchiver", "Archive", e.ToString());
                throw e;
            }
            catch (java.io.IOException e)
            {
                HySLog.LogOut(HySLog.ONLINE, "HySDotNetZipArchiver", "Archive", e.ToString());
                throw e;
            }
            finally
            {
                // Closing the Zip stream writes the archive's central directory; without it the
                // file cannot be read as an archive.
                zipOutputStream.close();
                fileOutputStream.close();
            }
        }

        protected void ArchiveImpl(ref ZipOutputStream zipOutputStream, KeyValuePair<HySStringRoot, HySStringRoot> entry)
        {
            try
            {
                string entryName;
                string dataFullPath;
                // May throw System.IO.FileNotFoundException, which neither catch clause below
                // handles, so it reaches the caller without being logged.
                FormatEntryName(entry, out entryName, out dataFullPath);
                ZipEntry entryImpl = new ZipEntry(entryName);
                entryImpl.setMethod(ZipEntry.DEFLATED);
                // A name ending in '/' makes isDirectory true, so a folder gets an entry that
                // carries no data.
                zipOutputStream.putNextEntry(entryImpl);
                if (!entryImpl.isDirectory())
                {
                    // ファイルの内容をZip書庫へ書き込む
                    FileInputStream fileInputStream = new FileInputStream(dataFullPath);
                    // Copies in 8192-byte chunks; the buffer is sbyte because the Java stream API
                    // works on signed bytes.
                    sbyte[] buffer = new sbyte[8192];
                    try
                    {
                        int len;
                        while ((len = fileInputStream.read(buffer, 0, buffer.Length)) > 0)
                        {
                            zipOutputStream.write(buffer, 0, len);
                        }
                    }
                    finally
                    {
                        fileInputStream.close();
                    }
                }
            }
            catch (ZipException e)
            {
                HySLog.LogOut(HySLog.ONLINE, "HySDotNetZipArchiver", "ArchiveImpl", e.ToString());
                throw e;
            }
            catch (java.io.IOException e)
            {
                HySLog.LogOut(HySLog.ONLINE, "HySDotNetZipArchiver", "ArchiveImpl", e.ToString());
                throw e;
            }
            finally
            {
                // Runs even after a failure, so the stream is ready for the next entry or for
                // close.
                zipOutputStream.closeEntry();
            }
        }

        /// <summary>
        /// Example: key "data" with value "C:\work\data", an existing folder, yields entry name
        /// "data/"; if that path is a file, the name stays "data". A path that is neither throws
        /// before any entry is started.
        /// </summary>
        protected void FormatEntryName(KeyValuePair<HySStringRoot, HySStringRoot> entry, out string entryName, out string dataFullPath)
        {
            string entryName_work = entry.Key.ToString();
            string dataFullPath_work = entry.Value.ToString();
            if (!System.IO.Directory.Exists(dataFullPath_work) && !System.IO.File.Exists(dataFullPath_work))
            {
                throw new System.IO.FileNotFoundException("dataFullPath_workはファイルでもフォルダでもありません");
            }
            if (System.IO.Directory.Exists(dataFullPath_work))
            {
                entryName_work += "/";
            }
            entryName = entryName_work;
            dataFullPath = dataFullPath_work;
            return;
        }
    }
}
