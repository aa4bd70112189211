/*
 * Static helpers over System.IO for HySString paths: existence checks, recursive listing,
 * deletion, path form checks, name and extension lookup, and quoting of paths with spaces. None of
 * them keeps state. Each method except FormatPath and the two existence checks catches the
 * System.IO exceptions named in its catch clauses and returns false or null instead, so callers
 * must check the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSTools
{
    public class HySFileUtility
    {
        /// <summary>
        /// ファイルの存在チェック
        /// </summary>
        /// <param name="fileFullPath">チェックするファイルのFullPath</param>
        /// <returns>true:存在、false:非存在</returns>
        public static bool ExistFile(HySString fileFullPath)
        {
            // File.Exists is false for a folder, so a folder path reports false here.
            return File.Exists(fileFullPath.ToString());
        }

        /// <summary>
        /// ディレクトリの存在チェック
        /// </summary>
        /// <param name="folderFullPath">チェックするディレクトリのFullPath</param>
        /// <returns>true:存在、false:非存在</returns>
        public static bool ExistDirectory(HySString folderFullPath)
        {
            return Directory.Exists(folderFullPath.ToString());
        }

        /// <summary>
        /// 指定されたフォルダ配下のすべてのファイル群のFullPathを取得する
        /// </summary>
        /// <param name="folderFullPath">フォルダのフルパス</param>
        /// <returns>指定されたフォルダ配下のすべてのファイル群のFullPath</returns>
        public static HySDataLinkedList GetFiles(HySString folderFullPath)
        {
            HySDataLinkedList allFiles = new HySDataLinkedList();
            try
            {
                // Entries come in whatever order the file system returns; no sorting is done.
                string[] fileEntries = Directory.GetFileSystemEntries(folderFullPath.ToString());
                foreach (string fileEntry in fileEntries)
                {
                    if (Directory.Exists(fileEntry))
                    {// fileEntryがディレクトリの場合
                        // Recursion flattens nested folders into one list of full paths.
                        HySDataLinkedList children = GetFiles(new HySString(fileEntry));
                        if (children == null)
                        {// サブフォルダを読めない場合は全体を失敗とする
                            return null;
                        }
                        if (0 < children.GetCount())
                        {// ディレクトリ内にディレクトリorファイルが存在する場合
                            for (int i = 0; i < children.GetCount(); i++)
                            {
                                allFiles.AddLast(children.GetData(i));
                            }
                        }
                        else
                        {// ディレクトリ内が空の場合
                            // An empty folder is listed by its own path so it is not lost.
                            // Example: a folder holding a.txt, empty folder e, and folder d with
                            // b.txt yields a.txt, e and d\b.txt, but not d itself.
                            allFiles.AddLast(new HySString(fileEntry));
                        }
                    }
                    else
                    {// fileEntryがファイルの場合
                        allFiles.AddLast(new HySString(fileEntry));
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // A failure in this folder, or in any subfolder through the null check above,
                // gives null rather than a partial list.
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (PathTooLongException)
            {
                return null;
            }
            catch (DirectoryNotFoundException)
            {
                return null;
            }
            catch (System.IO.IOException)
            {
                return null;
            }
            return allFiles;
        }

        /// <summary>
        /// 指定したファイルを削除する
        /// </summary>
        /// <param name="fileFullPath">ファイルのフルパス</param>
        /// <returns>正常に削除した場合はtrue、それ以外はfalse</returns>
        public static bool Delete(HySString fileFullPath)
        {
            try
            {
                // File.Delete does not throw when the file is absent, so a missing file still
                // returns true.
                File.Delete(fileFullPath.ToString());
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (DirectoryNotFoundException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            catch (NotSupportedException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ファイルフルパスに使用可能か
        /// </summary>
        /// <param name="fileFullPath">判定するファイルのフルパス</param>
        /// <returns>true:使用可能、false:使用不可</returns>
        public static bool EnableFileFullPath(HySString fileFullPath)
        {
            // Checks the form of the path only, not whether it exists. Example: "C:\a\b.txt"
            // passes; "b.txt" fails for lacking a folder, "C:\a\" for lacking a file name, and
            // "C:\a\*.txt" for its wildcard.
            try
            {
                // ディレクトリフルパス
                string dirFullPath = Path.GetDirectoryName(fileFullPath.ToString());
                // ディレクトリフルパスがnullまたは""の場合、
                if (dirFullPath == null || dirFullPath == string.Empty)
                {
                    // A bare file name, or a root alone such as "C:\", ends here.
                    return false;
                }
                // File名
                string fileName = Path.GetFileName(fileFullPath.ToString());
                if (fileName == null || fileName == string.Empty)
                {
                    return false;
                }
                // ワイルドカードの存在チェック
                if (fileFullPath.ToString().Contains("*") || fileFullPath.ToString().Contains("?"))
                {
                    return false;
                }
                // RootFullPath
                string rootFullPath = Path.GetPathRoot(fileFullPath.ToString());
                if (rootFullPath != null && string.Empty != rootFullPath)
                {
                    // ディレクトリフルパス(RootFullPath)を差し引く
                    string target = fileFullPath.ToString().Remove(0, rootFullPath.Length);
                    // ":"が付いている場合は、不正
                    if (target.Contains(":"))
                    {
                        return false;
                    }
                }
                else
                {
                    // Without a root, any colon at all makes the path unusable.
                    if (fileFullPath.ToString().Contains(":"))
                    {
                        return false;
                    }
                }
            }
            catch (ArgumentException)
            {
                // Path methods may throw for invalid characters or overlong paths; both count as
                // unusable.
                return false;
            }
            catch (PathTooLongException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 指定されたファイルの拡張子を返します
        /// </summary>
        /// <param name="fileFullPath">ファイルのフルパス</param>
        /// <returns>指定されたファイルの拡張子。存在しないパスのときは、null</returns>
        public static HySString GetExtension(HySString fileFullPath)
        {
            try
            {
                // Checks for an existing file first, so a folder or a missing path yields null
                // instead of an extension.
                bool res = HySFileUtility.ExistFile(fileFullPath);
                if (res == false)
                {
                    return null;
                }
                // The extension keeps its dot, as in ".rsd"; a file without one gives an empty
                // string, not null.
                return new HySString(Path.GetExtension(fileFullPath.ToString()));
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// 指定されたファイルのファイル名を返します
        /// </summary>
        /// <param name="fileFullPath">ファイルのフルパス</param>
        /// <returns>指定されたファイルのファイル名。存在しないパスのときは、null</returns>
        public static HySString GetFileName(HySString fileFullPath)
        {
            try
            {
                bool res = HySFileUtility.ExistFile(fileFullPath);
                if (res == false)
                {
                    return null;
                }
                // Only the last path part is returned, for example "BBB.rsd" from
                // "C:\AAA\BBB.rsd".
                return new HySString(Path.GetFileName(fileFullPath.ToString()));
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        ///  指定したファイル名からフルパス形式の文字列に変換する
        ///  （ただし、入力値にスペースが含まれている場合は、文字列の両端を「"」でくくる）
        /// <example>
        ///   (例)
        ///    FormatPath("AAA.rsd") → AAA.rsd
        ///    FormatPath("C:\\AAA\\BBB.rsd") → C:\\AAA\\BBB.rsd
        ///    FormatPath("C:\\AAA\\CCC DDD\\BBB.rsd") → "C:\\AAA\\CCC DDD\\BBB.rsd"
        /// </example>
        /// </summary>
        /// <param name="sPath">文字列に変換するPathId</param>
        /// <returns>変換後の文字列</returns>
        public static string FormatPath(string sPath)
        {
            string pPath = sPath;

            // Only the space character triggers quoting; tabs and other characters leave the path
            // unchanged.
            if (sPath.Contains(" "))
            {
                pPath = "\"" + sPath + "\"";
            }

            return pPath;
        }
    }
}
