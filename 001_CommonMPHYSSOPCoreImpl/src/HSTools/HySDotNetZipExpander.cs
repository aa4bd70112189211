/*
 * Extracts selected entries from a Zip archive whose path is fixed at construction. Callers
 * register wanted names with AddTargetEntry, optionally finding them first with GetAllEntryName,
 * then call Expand. Expand opens the archive and lets ExpandSub walk every entry once. An entry is
 * written only when its name, with '/' turned into '\', matches a registered name normalized the
 * same way, and only when its output path resolves inside the destination folder; otherwise Expand
 * fails with an IOException. With no registered names, nothing is extracted.
 */
using System;
using System.Collections.Generic;
using java.io;
using java.util.zip;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.Interface.HSTools;
using CommonMP.HYSSOP.CoreImpl.HSData;
namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
    public class HySDotNetZipExpander : HySExpander, HySRoot
    {
        private static readonly string CLASS_NAME = "HySDotNetZipExpander";
        private HySString m_archiveFileFullPath;
        /// <summary>
        /// Names may use either '/' or '\', since IsTargetEntry normalizes both sides before
        /// comparing.
        /// </summary>
        private List<HySStringRoot> m_targetEntryList = new List<HySStringRoot>();

        public HySDotNetZipExpander(HySString archiveFileFullPath)
        {
            m_archiveFileFullPath = archiveFileFullPath;
        }

        /// <summary>
        /// 展開するエントリを追加する
        /// </summary>
        /// <param name="targetEntry">追加するエントリ</param>
        public void AddTargetEntry(HySStringRoot targetEntry)
        {
            m_targetEntryList.Add(targetEntry);
        }

        /// <summary>
        /// 展開するエントリを追加する
        /// </summary>
        /// <param name="targetEntryList">追加するエントリ群</param>
        public void AddTargetEntry(List<HySStringRoot> targetEntryList)
        {
            foreach (HySStringRoot targetEntry in targetEntryList)
            {
                this.AddTargetEntry(targetEntry);
            }
        }

        /// <summary>
        /// 展開するエントリを取得する
        /// </summary>
        /// <returns>展開するエントリ</returns>
        public List<HySStringRoot> GetTargetEntry()
        {
            // Returns the live list, not a copy, so changes made by the caller change what Expand
            // extracts.
            return m_targetEntryList;
        }

        /// <summary>
        /// Zip書庫を展開する
        /// </summary>
        /// <param name="outFolderFullPath">展開先フォルダのフルパス</param>
        public void Expand(HySStringRoot outFolderFullPath)
        {
            FileInputStream fileInputStream = new FileInputStream(m_archiveFileFullPath.ToString());
            ZipInputStream zipInputStream = new ZipInputStream(fileInputStream);
            try
            {
                // Any ZipException or java IOException from inside, including a path that escapes
                // the destination, is logged and rethrown after both streams are closed. Files
                // already written stay on disk.
                ExpandSub(outFolderFullPath, ref fileInputStream, ref zipInputStream);
            }
            catch (ZipException e)
            {
                HySLog.LogOut(HySLog.ONLINE, CLASS_NAME, "Expand", e.ToString());
                throw e;
            }
            catch (java.io.IOException e)
            {
                HySLog.LogOut(HySLog.ONLINE, CLASS_NAME, "Expand", e.ToString());
                throw e;
            }
            finally
            {
                if (zipInputStream != null)
                {
                    zipInputStream.close();
                }
                if (fileInputStream != null)
                {
                    fileInputStream.close();
                }
            }
        }

        /// <summary>
        /// Zipエントリ名をすべて返します。
        /// </summary>
        /// <returns>Zipエントリ名群</returns>
        public List<HySStringRoot> GetAllEntryName()
        {
            List<HySStringRoot> allEntryName = new List<HySStringRoot>();
            FileInputStream fileInputStream = new FileInputStream(m_archiveFileFullPath.ToString());
            ZipInputStream zipInputStream = new ZipInputStream(fileInputStream);
            try
            {
                ZipEntry entry;
                // Entries are read in stored order, and folder entries are listed as well as
                // files.
                while ((entry = zipInputStream.getNextEntry()) != null)
                {
                    HySString entryName = new HySString(entry.getName());
                    // Returned names use '\': "sub/a.txt" becomes "sub\a.txt" and folder "sub/"
                    // becomes "sub\". IsTargetEntry accepts this form when it is passed back
                    // through AddTargetEntry.
                    entryName = FormatEntry(entryName);
                    allEntryName.Add(entryName);
                }
            }
            catch (ZipException e)
            {
                HySLog.LogOut(HySLog.ONLINE, CLASS_NAME, "GetAllEntryName", e.ToString());
                throw e;
            }
            catch (java.io.IOException e)
            {
                HySLog.LogOut(HySLog.ONLINE, CLASS_NAME, "GetAllEntryName", e.ToString());
                throw e;
            }
            finally
            {
                if (zipInputStream != null)
                {
                    zipInputStream.close();
                }
                if (fileInputStream != null)
                {
                    fileInputStream.close();
                }
            }
            return allEntryName;
        }

        private void ExpandSub(HySStringRoot outFolderFullPath, ref FileInputStream fileInputStream, ref ZipInputStream zipInputStream)
        {
            ZipEntry entry;
            while ((entry = zipInputStream.getNextEntry()) != null)
            {
                HySString entryName = new HySString(entry.getName());
                if (IsTargetEntry(entryName))
                { // entryNameが展開対象
                    // Combines with the raw entry name, so an absolute name or one with ".." can
                    // resolve elsewhere; the check below rejects such results.
                    string outFullPath = System.IO.Path.Combine(outFolderFullPath.ToString(), entryName.ToString());
                    if (!IsInsideFolder(outFolderFullPath.ToString(), outFullPath))
                    {
                        throw new java.io.IOException("Zipエントリが展開先フォルダの外を指しています: " + entryName.ToString());
                    }

                    if (!entry.isDirectory())
                    { // entryNameがファイルの場合
                        // Parent folders are created on demand because the archive need not hold
                        // separate folder entries.
                        System.IO.DirectoryInfo devFolder = System.IO.Directory.GetParent(outFullPath);
                        if (!System.IO.Directory.Exists(devFolder.ToString()))
                        {
                            System.IO.Directory.CreateDirectory(devFolder.ToString());
                        }
                        // An existing file at this path is overwritten.
                        FileOutputStream fileOutputStream = new FileOutputStream(outFullPath);
                        try
                        {
                            // Zip書庫からバッファへ読み込み、バッファから出力ファイルに書き込む
                            int len;
                            sbyte[] buffer = new sbyte[8192];
                            // Reading from the Zip stream stops at the end of the current entry,
                            // not of the whole archive, so each file receives only its own data.
                            while ((len = zipInputStream.read(buffer, 0, buffer.Length)) > 0)
                            {
                                fileOutputStream.write(buffer, 0, len);
                            }
                        }
                        finally
                        {
                            fileOutputStream.close();
                        }
                    }
                    else if (!System.IO.Directory.Exists(outFullPath))
                    { // entryNameがディレクトリで存在していない場合
                        System.IO.Directory.CreateDirectory(outFullPath);
                    }
                }
            }
        }

        /// <summary>
        /// Both paths are resolved to full form and compared ignoring case. The base gets a
        /// trailing separator so that "C:\out" does not accept "C:\outside\x". Example: base
        /// "C:\out" becomes "C:\out\". Entry "../x.txt" gives "C:\x.txt", which fails the prefix
        /// test, while "sub/a.txt" gives "C:\out\sub\a.txt", which passes. An empty folder path
        /// means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string folderFullPath, string outFullPath)
        {
            string basePath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folderFullPath) ? "." : folderFullPath);
            string separator = System.IO.Path.DirectorySeparatorChar.ToString();
            if (!basePath.EndsWith(separator))
            {
                basePath += separator;
            }
            string targetPath = System.IO.Path.GetFullPath(outFullPath);
            // Accepts a target that resolves to the base folder itself, such as entry "./". Such a
            // target lacks the trailing separator the prefix test needs.
            if (!targetPath.EndsWith(separator) && string.Equals(targetPath + separator, basePath, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private HySString FormatEntry(HySString entryName)
        {
            // zipファイルの内部パスの/を\に
            entryName = entryName.Replace("/", "\\");
            return entryName;
        }

        private bool IsTargetEntry(HySString entryName)
        {
            HySString target_entryName = FormatEntry(entryName);
            bool isTargetEntry = false;
            foreach (HySString buff in m_targetEntryList)
            {
                // Compares the normalized names with the HySString == operator, and the first
                // match ends the search.
                if (target_entryName == FormatEntry(buff))
                {
                    isTargetEntry = true;
                    break;
                }
            }
            return isTargetEntry;
        }
    }
}
