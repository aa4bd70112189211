/*
 * Stores HySStockData records as separate serialized files under a database directory, with one
 * management list file (HySStockMetaDataList) that maps each ID to its data file's relative path
 * and a metadata copy of the record. Reads and writes lock the management file path (read-only for
 * lookups, for-modify for changes), load the whole list, and work on it in memory. Writes save the
 * changed list to a temporary file that then replaces the management file, so the list on disk is
 * either the old one or the new one. The shown code never rewrites a data file in place: each
 * write makes a new randomly named file. After a successful swap, CleanUp deletes files the list
 * no longer references and a text dump of the list is rebuilt. Subclasses supply the directory and
 * file names, and can add query fields, sub-folders, uniqueness checks and partial-update support
 * through the virtual hooks.
 */
namespace CommonMP.HYSSOP.CoreImpl.HSDBA.FileBase
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using CommonMP.HYSSOP.CoreImpl.HSData;
    using CommonMP.HYSSOP.CoreImpl.HSTools;
    using CommonMP.HYSSOP.Interface.HSData;

    /// <summary>
    /// Base class for one file-backed store. Each subclass instance names its own base directory
    /// and file names through the abstract getters. Those values are read lazily and cached the
    /// first time a property needs them, so a getter should return the same value for the life of
    /// the instance.
    /// </summary>
    public abstract class HySCommonFileDBA : HySCommonDBA
    {
        /// <summary>
        /// Full paths of the management list file and its temporary twin, cached on first use.
        /// Because the cache is kept, they keep the database directory that was in effect at that
        /// moment, while GetDBPath itself is re-read on every call.
        /// </summary>
        private string m_csMetaDataListFilePath;
        private string m_csTmpMetaDataListFilePath;

        /// <summary>
        /// Caches for the values returned by the abstract getters. A null result from a getter is
        /// not cached, so that getter is simply called again on the next access.
        /// </summary>
        private string m_csDBBasePath;
        private string m_csDataFilePrefix;
        private string m_csDataFileExtension;
        private string m_csMetaDataListFileName;
        private string m_csTmpMetaDataListFileName;
        private string m_csMetaDataListDumpFileName;

        // クエリーパラメータとマッチング関数の対応
        private static HySDBAFieldComparer.GetFieldValue sGetID
        = (HySStockData csStockData) =>
        {
            // Field extractors for HySDBAFieldComparer. PrepareQuery pairs each one with the query
            // entry of the same field. SearchData then evaluates them against the metadata copy of
            // each record, not against the full data file.
            return csStockData.GetID();
        };
        private static HySDBAFieldComparer.GetFieldValue sGetDataKind
        = (HySStockData csStockData) =>
        {
            return csStockData.GetDataKind();
        };
        private static HySDBAFieldComparer.GetFieldValue sGetSimKind
        = (HySStockData csStockData) =>
        {
            return csStockData.GetSimKind();
        };
        private static HySDBAFieldComparer.GetFieldValue sGetSimID
        = (HySStockData csStockData) =>
        {
            return csStockData.GetSimID();
        };
        private static HySDBAFieldComparer.GetFieldValue sGetPointID
        = (HySStockData csStockData) =>
        {
            return csStockData.GetPointID();
        };
        private static HySDBAFieldComparer.GetFieldValue sGetSaveName
        = (HySStockData csStockData) =>
        {
            return csStockData.GetSaveName();
        };
        private static HySDBAFieldComparer.GetFieldValue sGetPreservedPeriod
        = (HySStockData csStockData) =>
        {
            return csStockData.GetPeservedPeriod();
        };
        private static HySDBAFieldComparer.GetFieldValue sGetLotID
        = (HySStockData csStockData) =>
        {
            // The lot ID lives in the record's key-info table rather than in a dedicated getter.
            // The extractor returns null when the record has no key info, or when the LOT_ID entry
            // is absent or not a HySID.
            long cnt = 0;
            HySDataHashTable keyinfo = csStockData.GetKeyInfo(ref cnt);
            if (cnt > 0)
            {
                HySID lotid = keyinfo.GetObject(HySQueryFieldNames.LOT_ID) as HySID;
                if (lotid != null)
                {
                    return lotid;
                }
            }
            return null;
        };
        /// <summary>
        /// Extractor for the time stamp that RegisterNewList sets to the registration day.
        /// </summary>
        private static HySDBAFieldComparer.GetFieldValue sGetPreservedPeriodModifyTime
            = (HySStockData csStockData) =>
        {
            return csStockData.GetPreservedPeriodModifyTime();
        };

        //==============================================================================
        /// <summary>
        /// データベースのファイル格納ディレクトリ名を取得する
        /// </summary>
        ///
        /// <returns>ファイル格納ディレクトリ名</returns>
        //==============================================================================
        protected abstract string GetDBBasePath();

        //==============================================================================
        /// <summary>
        /// 登録データ本体ファイル名先頭部分を取得する
        /// </summary>
        ///
        /// <returns>登録データ本体ファイル名先頭部分</returns>
        //==============================================================================
        protected abstract string GetDataFilePrefix();

        //==============================================================================
        /// <summary>
        /// 登録データ本体ファイル名末尾部分を取得する
        /// </summary>
        ///
        /// <returns>登録データ本体ファイル名末尾部分</returns>
        //==============================================================================
        protected abstract string GetDataFileExtension();

        //==============================================================================
        /// <summary>
        /// データベースの管理ファイル名を取得する
        /// </summary>
        ///
        /// <returns>管理ファイル名</returns>
        //==============================================================================
        protected abstract string GetMetaDataListFileName();

        //==============================================================================
        /// <summary>
        /// データベースの管理ファイル名(テンポラリ)を取得する
        /// </summary>
        ///
        /// <returns>テンポラリ管理ファイル名</returns>
        //==============================================================================
        protected abstract string GetTmpMetaDataListFileName();

        //==============================================================================
        /// <summary>
        /// データベースの管理ファイルダンプファイル名を取得する
        /// </summary>
        ///
        /// <returns>管理ファイルダンプファイル名</returns>
        //==============================================================================
        protected abstract string GetMetaDataListDumpFileName();

        //==============================================================================
        /// <summary>
        /// 管理ファイルパス名
        /// </summary>
        //==============================================================================
        private string MetaDataListFilePath
        {
            // Built from GetDBPath() plus the subclass file name on first access, then reused.
            // Every lock in this class is taken on this path, so all instances pointing at the
            // same directory and name serialize on the same lock.
            get
            {
                if (m_csMetaDataListFilePath == null)
                {
                    m_csMetaDataListFilePath = CreateMetaDataListFilePath(MetaDataListFileName);
                }
                return m_csMetaDataListFilePath;
            }
        }

        //==============================================================================
        /// <summary>
        /// テンポラリ管理ファイル名
        /// </summary>
        //==============================================================================
        private string TmpMetaDataListFilePath
        {
            // Path of the temporary list file that writes fill before UpdateMetaDataListFile moves
            // or replaces it onto MetaDataListFilePath. It sits in the same directory as the real
            // list.
            get
            {
                if (m_csTmpMetaDataListFilePath == null)
                {
                    m_csTmpMetaDataListFilePath = CreateMetaDataListFilePath(TmpMetaDataListFileName);
                }
                return m_csTmpMetaDataListFilePath;
            }
        }

        //==============================================================================
        /// <summary>
        /// データベースのファイル格納ディレクトリ名
        /// </summary>
        //==============================================================================
        private string DBBasePath
        {
            get
            {
                // Appended directly to the environment's DB directory by GetDBPath without adding
                // a separator.
                if (m_csDBBasePath == null)
                {
                    m_csDBBasePath = GetDBBasePath();
                }
                return m_csDBBasePath;
            }
        }

        //==============================================================================
        /// <summary>
        /// 登録データ本体ファイル名先頭部分
        /// </summary>
        //==============================================================================
        private string DataFilePrefix
        {
            get
            {
                if (m_csDataFilePrefix == null)
                {
                    // Used both to build new data file names and as the leading part of the
                    // wildcard CleanUp uses to find data files, so changing it hides older files
                    // from CleanUp.
                    m_csDataFilePrefix = GetDataFilePrefix();
                }
                return m_csDataFilePrefix;
            }
        }

        //==============================================================================
        /// <summary>
        /// 登録データ本体ファイル名末尾部分
        /// </summary>
        //==============================================================================
        private string DataFileExtension
        {
            get
            {
                if (m_csDataFileExtension == null)
                {
                    // Trailing part of every data file name and of the CleanUp wildcard. It
                    // follows the random name, so a value like ".dat" yields names such as prefix
                    // + "abcd1234.xyz" + ".dat".
                    m_csDataFileExtension = GetDataFileExtension();
                }
                return m_csDataFileExtension;
            }
        }

        //==============================================================================
        /// <summary>
        /// データベースの管理ファイル
        /// </summary>
        //==============================================================================
        private string MetaDataListFileName
        {
            get
            {
                if (m_csMetaDataListFileName == null)
                {
                    m_csMetaDataListFileName = GetMetaDataListFileName();
                }
                return m_csMetaDataListFileName;
            }
        }

        //==============================================================================
        /// <summary>
        /// データベースの管理ファイル(テンポラリ)
        /// </summary>
        //==============================================================================
        private string TmpMetaDataListFileName
        {
            get
            {
                if (m_csTmpMetaDataListFileName == null)
                {
                    m_csTmpMetaDataListFileName = GetTmpMetaDataListFileName();
                }
                return m_csTmpMetaDataListFileName;
            }
        }

        //==============================================================================
        /// <summary>
        /// データベースの管理ファイルダンプファイル
        /// </summary>
        //==============================================================================
        private string MetaDataListDumpFileName
        {
            get
            {
                if (m_csMetaDataListDumpFileName == null)
                {
                    // The dump file is a human-readable listing that is rewritten after each
                    // successful write. Nothing in this class reads it back.
                    m_csMetaDataListDumpFileName = GetMetaDataListDumpFileName();
                }
                return m_csMetaDataListDumpFileName;
            }
        }

        //==============================================================================
        // クラス名
        //==============================================================================
        private string m_csMyClassName = "HySCommonFileDBA";


        //==============================================================================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        //==============================================================================
        public HySCommonFileDBA()
        {
            // Adds the runtime subclass name to every log entry's class field. For example, a
            // subclass named Foo logs as "HySCommonFileDBA(Foo)".
            m_csMyClassName = String.Format(
                "HySCommonFileDBA({0})", this.GetType().Name);
        }


        //==============================================================================
        /// <summary>
        /// データを取得します。
        /// </summary>
        /// 
        /// <param name="csID">
        /// データの検索キーデータ
        /// </param>
        /// <param name="csStockData">
        /// データベースから取得したデータオブジェクト
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了
        /// false: 異常終了
        /// </returns>
        //==============================================================================
        public
        override
        bool GetData(HySIdentifier csID, out HySStockData csStockData)
        {
            // Wraps the single ID in a one-element array so the lookup, locking and reading logic
            // in GetDataCommon is shared with GetDataList.
            HySID[] csIDs = { (HySID)csID };
            HySStockDataList csStockDataList;
            if (GetDataCommon(csIDs, out csStockDataList) == true)
            {
                // GetDataCommon returns true only after every requested ID was found and read, so
                // with one ID the list holds exactly that record.
                csStockData = (HySStockData)csStockDataList.GetFirstData();
                return true;
            }
            HySDBALog.WriteOnline(m_csMyClassName, "GetData", 
                "GetDataCommon() error");
            csStockData = null;
            return false;
        }

        //==============================================================================
        /// <summary>
        /// データを取得します。
        /// </summary>
        /// 
        /// <param name="csIDs">
        /// データの検索キーデータの配列
        /// </param>
        /// <param name="csStockDataList">
        /// データベースから取得したデータオブジェクト配列
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了
        /// false: 異常終了
        /// </returns>
        //==============================================================================
        public
        override
        bool GetDataList(HySIdentifier[] csIDs, out HySStockDataList csStockDataList)
        {
            // An empty ID array makes GetDataCommon succeed with an empty list. Any missing or
            // unreadable ID fails the whole call, and the out value is reset to null.
            if (GetDataCommon(csIDs, out csStockDataList) == false)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "GetData",
                    "GetDataCommon() error");
                csStockDataList = null;
                return false;
            }
            return true;
        }

        //==============================================================================
        /// <summary>
        /// データを検索します。
        /// </summary>
        /// 
        /// <param name="csQueryCtlData">
        /// データの検索条件の指定オブジェクト<br />
        /// </param>
        /// <param name="csStockDataList">
        /// 検索結果のデータオブジェクト配列
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了
        /// false: 異常終了
        /// </returns>
        //==============================================================================
        public
        override
        bool SearchList(HySQueryCtlData csQueryCtlData, out HySStockDataList csStockDataList)
        {
            // Stays null on every failure path. Callers must check the return value before using
            // the list.
            csStockDataList = null;
            HySDBALockFile csLockFile = new HySDBALockFile();
            // The read-only lock covers only the management file. SearchData takes a separate
            // read-only lock on each data file it opens.
            if (csLockFile.Lock(MetaDataListFilePath, HySDBALockFile.LockMode.FOR_READONLY)
                == false)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "SearchList", 
                    "HySDBALockFile.Lock() error");
                return false;
            }
            try
            {
                // A missing management file reads as an empty list, so a new database returns true
                // with an empty result instead of an error.
                HySStockMetaDataList csStockMetaDataList = ReadMetaDataListFile();
                if (csStockMetaDataList == null)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "SearchList", 
                        "ReadMetaDataListFile() return null");
                    return false;
                }
                if (csStockMetaDataList.GetCount() == 0)
                {
                    csStockDataList = new HySStockDataList();
                    return true;
                }
                // Each record is matched against all query fields present. If the query has no
                // fields, every record matches.
                if (SearchData(csStockMetaDataList, csQueryCtlData, out csStockDataList)
                    == false)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "SearchList", 
                        "SearchData() error");
                    return false;
                }
                return true;
            }
            finally
            {
                // Released on every path, including early returns and exceptions from reading the
                // list or data files.
                csLockFile.UnLock();
            }
        }

        //==============================================================================
        /// <summary>
        /// データを登録します。
        /// </summary>
        /// 
        /// <param name="csStockData">
        /// 登録するデータの本体<br />
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了
        /// false: 異常終了
        /// </returns>
        //==============================================================================
        public
        override
        bool RegisterNew(HySStockData csStockData)
        {
            // Wraps one record in a list so the duplicate check, file writing and list swap are
            // shared with batch registration.
            HySStockDataList csStockDataList = new HySStockDataList();
            csStockDataList.AddFirst(csStockData);
            if (RegisterNewList(csStockDataList) == false)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "RegisterNew(HySStockData)",
                    "RegisterNewList() error");
                return false;
            }
            return true;
        }

        //==============================================================================
        /// <summary>
        /// データを登録します。
        /// </summary>
        /// 
        /// <param name="csStockDataList">
        /// 登録するデータの本体の配列<br />
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了<br />
        /// false: 異常終了<br />
        /// </returns>
        //==============================================================================
        public
        override
        bool RegisterNew(HySStockDataList csStockDataList)
        {
            // Adds only a log entry; all work, including the lock, happens in RegisterNewList.
            if (RegisterNewList(csStockDataList) == false)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "RegisterNew(HySStockDataList)", 
                    "RegisterNewList() error");
                return false;
            }
            return true;
        }

        //==============================================================================
        /// <summary>
        /// データを更新します。
        /// </summary>
        /// 
        /// <param name="csStockData">
        /// 更新するデータの本体<br/>
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了<br />
        /// false: 異常終了<br />
        /// </returns>
        //==============================================================================
        public
        override
        bool Update(HySStockData csStockData)
        {
            // 管理情報リストファイルをロックする
            HySDBALockFile csLockFile = new HySDBALockFile();
            // A for-modify lock is held across the whole read-change-write cycle, so no other
            // writer on the same path can swap the list in between.
            if (csLockFile.Lock(MetaDataListFilePath, HySDBALockFile.LockMode.FOR_MODIFY)
                == false)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "Update", 
                    "HySDBALockFile.Lock() error");
                return false;
            }
            try
            {
                // A missing list file gives an empty list, which makes the existence check below
                // fail. Update never creates records.
                HySStockMetaDataList csMetaDataList
                    = ReadMetaDataListFile();
                if (csMetaDataList == null)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "Update",
                        "ReadMetaDataListFile() return null");
                    return false;
                }
                // 更新対象データの存在確認
                HySID id = csStockData.GetID();
                // Update only replaces an existing record. To add one, use RegisterNew, which
                // rejects IDs that already exist.
                bool exist = csMetaDataList.Contains(id);
                if (exist == false)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "Update",
                        "data not exists", "ID", id);
                    return false;
                }

                // The old record is kept so its data file can be deleted after the new list is
                // safely in place.
                HySStockMetaData oldrec = csMetaDataList.GetData(id);

                // 更新対象の登録データファイルを新規に作る
                string subfolderpath = GetSubFolderPath(csStockData);
                string saveFilePath;
                // A new, differently named file is written instead of overwriting the old one. The
                // old file stays valid until the management list points to the new one.
                if (CreateDataFilePath(subfolderpath, out saveFilePath) == false)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "Update", "CreateDataFilePath() error");
                    return false;
                }
                // Unlike RegisterNewList, Update does not reset the register time or
                // preserved-period modify time. The record is stored with the times it already
                // carries.
                if (SaveFile(saveFilePath, csStockData) == false)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "Update",
                        "SaveFile(Data File) error", "DataFilePath", saveFilePath);
                    return false;
                }

                // 更新データの管理情報を設定する
                HySString phyname 
                    = new HySString(Path.Combine(subfolderpath, Path.GetFileName(saveFilePath)));
                // The physical name is stored relative to the DB path. With an empty sub-folder it
                // is just the file name, such as "D_abcd1234.xyz.dat".
                HySStockMetaData newrec = new HySStockMetaData(csStockData, phyname);
                // Replacing the entry in memory only. The change becomes durable when the
                // temporary list is written and swapped in.
                csMetaDataList[id] = newrec;

                // テンポラリ管理情報リストファイルを作る
                if (SaveFile(TmpMetaDataListFilePath, csMetaDataList) == false)
                {
                    // If the temporary list cannot be written, the management file is untouched.
                    // The new data file is left unreferenced, and a later CleanUp removes it.
                    HySDBALog.WriteOnline(m_csMyClassName, "Update", 
                        "SaveFile(Meta File) error", "TmpMetaDataListFilePath", 
                        TmpMetaDataListFilePath);
                    return false;
                }

                // 管理情報リストファイルを更新する
                if (UpdateMetaDataListFile() == false)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "Update", 
                        "UpdateMetaDataListFile() error");
                    // Rolls back by removing both new files, leaving the old list and old data
                    // file in effect.
                    DeleteFile(TmpMetaDataListFilePath);
                    DeleteFile(saveFilePath);
                    return false;
                }

                // 旧登録データファイルを削除する
                string oldfile = Path.Combine(GetDBPath(), oldrec.GetPhysicalName().ToString());
                // Done only after the swap, so a failure here just leaves an unreferenced file
                // behind. CleanUp, called next, also deletes any file the list does not name. The
                // dump is then rewritten from the new list.
                DeleteFile(oldfile);

                // クリーンアップ
                CleanUp(csMetaDataList);

                // 管理情報ダンプファイル作成
                DumpMetaDataListFile(csMetaDataList);

                return true;
            }
            finally
            {
                csLockFile.UnLock();
            }
        }

        //==============================================================================
        /// <summary>
        /// データを削除します。
        /// </summary>
        /// 
        /// <param name="csQueryCtlData">
        /// 削除するデータの選択条件のオブジェクト<br />
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了<br />
        /// false: 異常終了<br />
        /// </returns>
        //==============================================================================
        public
        override
        bool Delete(HySQueryCtlData csQueryCtlData)
        {
            // An empty query would create no comparers, and SearchData would then match every
            // record. Refusing it keeps an empty condition from wiping the database.
            if (csQueryCtlData.GetCount() == 0)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "Delete(HySQueryCtlData)", 
                    "QueryCtlData has no entry");
                return false;
            }

            // 管理情報リストファイルをロックする
            HySDBALockFile csLockFile = new HySDBALockFile();
            // The for-modify lock is taken only after the query check, so an empty query returns
            // without touching the lock.
            if (csLockFile.Lock(MetaDataListFilePath,
                HySDBALockFile.LockMode.FOR_MODIFY) == false)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "Delete(HySQueryCtlData)", 
                    "HySDBALockFile.Lock() error");
                return false;
            }
            try
            {
                // 管理情報リストファイル読み込み
                HySStockMetaDataList csStockMetaDataList = ReadMetaDataListFile();
                if (csStockMetaDataList == null)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "Delete(HySQueryCtlData)", 
                        "ReadMetaDataListFile() return null");
                    return false;
                }
                // An empty store is not an error: nothing can match, so the call succeeds.
                if (csStockMetaDataList.GetCount() == 0)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "Delete(HySQueryCtlData)", 
                        "DB is empty");
                    return true;
                }

                // 削除対象データ探索
                HySStockDataList csMatchedDataList = new HySStockDataList();
                // A copy is made so the caller's query object is not changed. Setting
                // metadata-only makes SearchData use the stored metadata copies instead of opening
                // each matching data file, because only the IDs are needed here.
                HySQueryCtlData csQueryCtlData2 = new HySQueryCtlData(csQueryCtlData);
                csQueryCtlData2.SetIsMetaDataOnly(true);
                if (SearchData(csStockMetaDataList, csQueryCtlData2, out csMatchedDataList)
                    == false)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "Delete(HySQueryCtlData)", 
                        "SearchData() error");
                    return false;
                }
                // No match is a success that writes nothing and leaves the list file and dump as
                // they were.
                long cnt = csMatchedDataList.GetCount();
                if (cnt == 0)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "Delete(HySQueryCtlData)", 
                        "no data deleted");
                    return true;
                }
                // 管理情報リストファイルから削除する
                csMatchedDataList.SetCursorFirst();
                // Only the list entries are removed here. The matching data files become
                // unreferenced and are deleted by CleanUp after the swap.
                for (long i = 0; i < cnt; i++)
                {
                    HySStockData csStockData 
                        = (HySStockData)csMatchedDataList.GetCursorData();
                    // Each ID came from the same list moments earlier, so removal is expected to
                    // succeed. A failure aborts before anything is written.
                    if (csStockMetaDataList.RemoveData(csStockData.GetID()) == false)
                    {
                        HySDBALog.WriteOnline(m_csMyClassName, "Delete(HySQueryCtlData)",
                            "HySStockMetaData.RemoveData() error", "ID", 
                            csStockData.GetID());
                        return false;
                    }
                    csMatchedDataList.MoveCursorNext();
                }

                // テンポラリ管理情報リストファイルを作る
                if (SaveFile(TmpMetaDataListFilePath, csStockMetaDataList) == false)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "Delete(HySQueryCtlData)", 
                        "SaveFile(Tmp Meta) error", "TmpMetaDataListFilePath", 
                        TmpMetaDataListFilePath);
                    return false;
                }

                // 管理情報リストファイルを更新する
                if (UpdateMetaDataListFile() == false)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "Delete(HySQueryCtlData)", 
                        "UpdateMetaDataListFile() error");
                    // Removing the temporary file restores the old state. No data files have been
                    // deleted yet at this point.
                    DeleteFile(TmpMetaDataListFilePath);
                    return false;
                }

                // クリーンアップ
                CleanUp(csStockMetaDataList);

                // 管理情報ダンプファイル作成
                DumpMetaDataListFile(csStockMetaDataList);

                // When the last record is deleted, CleanUp also deletes the management file and
                // the dump is removed, leaving no list files behind.
                return true;
            }
            finally
            {
                csLockFile.UnLock();
            }
        }

        //==============================================================================
        /// <summary>
        /// データを削除します。
        /// </summary>
        /// 
        /// <param name="csIDs">
        /// 削除するデータのID配列<br />
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了<br />
        /// false: 異常終了<br />
        /// </returns>
        //==============================================================================
        public
        override
        bool Delete(HySIdentifier[] csIDs)
        {
            // Shares the lock, removal and swap logic with the single-ID overload.
            return DeleteCommon(csIDs);
        }

        //==============================================================================
        /// <summary>
        /// データを削除します。
        /// </summary>
        /// 
        /// <param name="csID">
        /// 削除するデータのID<br />
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了<br />
        /// false: 異常終了<br />
        /// </returns>
        //==============================================================================
        public
        override
        bool Delete(HySIdentifier csID)
        {
            // Wraps the ID in a one-element array for DeleteCommon.
            HySIdentifier[] csIDs = { (HySID)csID };
            return DeleteCommon(csIDs);
        }

        //==============================================================================
        /// <summary>
        /// 検索条件に一致するデータを部分更新します。
        /// </summary>
        /// 
        /// <param name="csQueryCtlData">
        /// 更新するデータの選択条件のオブジェクト
        /// </param>
        /// <param name="csModifyData">
        /// 変更内容
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了
        /// false: 異常終了
        /// </returns>
        //==============================================================================
        public
        override
        bool UpdatePartial(HySQueryCtlData csQueryCtlData, HySDataHashTable csModifyData)
        {
            // Checked before locking. The base implementation always refuses, so a subclass must
            // override both this method and ApplyUpdatePartialParameter to enable partial updates.
            if (CheckUpdatePartialParameter(csModifyData) == false)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "UpdatePartial",
                    "CheckUpdatePartialParameter() error");
                return false;
            }

            // 管理情報リストファイルをロックする
            HySDBALockFile csLockFile = new HySDBALockFile();
            if (csLockFile.Lock(MetaDataListFilePath,
                HySDBALockFile.LockMode.FOR_MODIFY) == false)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "UpdatePartial",
                    "HySDBALockFile.Lock() error");
                return false;
            }
            try
            {
                // 管理情報リストファイル読み込み
                HySStockMetaDataList csMetaDataList = ReadMetaDataListFile();
                if (csMetaDataList == null)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "UpdatePartial",
                        "ReadMetaDataListFile() return null");
                    return false;
                }
                // An empty store means nothing matches, so the call succeeds without writing.
                if (csMetaDataList.GetCount() == 0)
                {
                    return true;
                }

                // 更新対象データ探索
                HySStockDataList csMatchedDataList;
                // The query is used as given. Unless the caller set metadata-only, each match is
                // read from its data file, so the full record is edited and saved.
                if (SearchData(csMetaDataList, csQueryCtlData, out csMatchedDataList)
                    == false)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "UpdatePartial",
                        "SearchData() error");
                    return false;
                }

                // マッチしたデータファイルを編集しつつコピー
                List<HySStockMetaData> csOldRecords = new List<HySStockMetaData>();
                // Old records and new file paths are collected so that old files can be deleted
                // after success, and new files can be deleted if the list swap fails.
                List<string> csDataFilePaths = new List<string>();
                long cnt = csMatchedDataList.GetCount();
                csMatchedDataList.SetCursorFirst();
                for (long i = 0; i < cnt; i++)
                {
                    HySStockData csStockData
                        = (HySStockData)csMatchedDataList.GetCursorData();
                    // The cursor is advanced right after reading the item, so the rest of the loop
                    // body cannot affect iteration.
                    csMatchedDataList.MoveCursorNext();

                    // 対象データの管理情報を控える
                    HySID id = csStockData.GetID();
                    // The metadata record is looked up before the change is applied, so its
                    // physical name still points to the current file.
                    HySStockMetaData oldrec = csMetaDataList.GetData(id);
                    csOldRecords.Add(oldrec);

                    // 変更適用
                    ApplyUpdatePartialParameter(csStockData, csModifyData);

                    // 書き出し
                    string subfolderpath = GetSubFolderPath(csStockData);
                    string saveFilePath;
                    // Each match gets a new random file, as in Update. The old file is left until
                    // the new list is in effect.
                    if (CreateDataFilePath(subfolderpath, out saveFilePath) == false)
                    {
                        HySDBALog.WriteOnline(m_csMyClassName, "UpdatePartial",
                            "CreateDataFilePath() error");
                        return false;
                    }
                    if (SaveFile(saveFilePath, csStockData) == false)
                    {
                        HySDBALog.WriteOnline(m_csMyClassName, "UpdatePartial",
                            "SaveFile(Data File) error", "DataFilePath", saveFilePath);
                        return false;
                    }
                    // ファイル名を控える
                    csDataFilePaths.Add(saveFilePath);

                    // データの管理情報を作る
                    HySString phyname
                        = new HySString(Path.Combine(
                        subfolderpath, Path.GetFileName(saveFilePath)));
                    // The new metadata copy is built from the edited data, so later searches see
                    // the changed fields.
                    HySStockMetaData newrec = new HySStockMetaData(csStockData, phyname);
                    // 管理情報を差し替える
                    csMetaDataList[id] = newrec;
                }

                // テンポラリ管理情報リストファイルを作る
                if (SaveFile(TmpMetaDataListFilePath, csMetaDataList) == false)
                {
                    // A failure here leaves the management file unchanged. The new data files
                    // written so far are unreferenced and are removed by a later CleanUp.
                    HySDBALog.WriteOnline(m_csMyClassName, "UpdatePartial", 
                        "SaveFile(Meta File) error", "TmpMetaDataListFilePath", 
                        TmpMetaDataListFilePath);
                    return false;
                }

                // 管理情報リストファイルを更新する
                if (UpdateMetaDataListFile() == false)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "UpdatePartial", 
                        "UpdateMetaDataListFile() error");
                    // Rolls back by deleting the temporary list and every new data file. The old
                    // list and old data files remain in effect.
                    DeleteFile(TmpMetaDataListFilePath);
                    foreach (string filename in csDataFilePaths)
                    {
                        DeleteFile(filename);
                    }
                    return false;
                }

                // 旧データファイルを削除する
                foreach (HySStockMetaData oldrec in csOldRecords)
                {
                    // Old physical names are relative, so each is joined to the current DB path
                    // before deletion.
                    string oldfile = Path.Combine(GetDBPath(), 
                        oldrec.GetPhysicalName().ToString());
                    DeleteFile(oldfile);
                }

                // クリーンアップ
                CleanUp(csMetaDataList);

                // 管理情報ダンプファイル作成
                DumpMetaDataListFile(csMetaDataList);

                // CleanUp and the dump rebuild run before this return, using the updated list.
                return true;
            }
            finally
            {
                csLockFile.UnLock();
            }
        }

        //==============================================================================
        /// <summary>
        /// クエリーを元に関数を生成します。
        /// </summary>
        /// 
        /// <param name="csQueryCtlData">
        /// 検索条件
        /// </param>
        /// <param name="csComparerList">
        /// 生成した比較関数の追加先
        /// </param>
        //==============================================================================
        protected
        virtual
        void
        PrepareQuery(HySQueryCtlData csQueryCtlData, 
        ref List<HySDBAFieldComparer> csComparerList)
        {
            // Adds one comparer for each known field present in the query. SearchData requires all
            // of them to pass, so the fields are combined with AND. Subclasses can override to add
            // their own comparers to the same list.
            HySQueryEntryData csQueryEntryData;
            // A field missing from the query adds nothing, so that field places no restriction on
            // matches.
            if ((csQueryEntryData = csQueryCtlData.GetQueryEntryData(
                HySQueryFieldNames.ID)) != null)
            {
                csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData, sGetID));
            }

            if ((csQueryEntryData = csQueryCtlData.GetQueryEntryData(
                HySQueryFieldNames.DATA_KIND)) != null)
            {
                csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData, sGetDataKind));
            }

            if ((csQueryEntryData = csQueryCtlData.GetQueryEntryData(
                HySQueryFieldNames.SIM_KIND)) != null)
            {
                csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData, sGetSimKind));
            }

            if ((csQueryEntryData = csQueryCtlData.GetQueryEntryData(
                HySQueryFieldNames.SIM_ID)) != null)
            {
                csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData, sGetSimID));
            }

            if ((csQueryEntryData = csQueryCtlData.GetQueryEntryData(
                HySQueryFieldNames.POINT_ID)) != null)
            {
                csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData, sGetPointID));
            }

            if ((csQueryEntryData = csQueryCtlData.GetQueryEntryData(
                HySQueryFieldNames.SAVE_NAME)) != null)
            {
                csComparerList.Add(new HySDBAFieldComparer(
                    csQueryEntryData, sGetSaveName));
            }

            if ((csQueryEntryData = csQueryCtlData.GetQueryEntryData(
                HySQueryFieldNames.PRESERVED_PERIOD)) != null)
            {
                csComparerList.Add(new HySDBAFieldComparer(
                    csQueryEntryData, sGetPreservedPeriod));
            }

            // The lot ID extractor can return null for records without key info. How such records
            // compare is left to HySDBAFieldComparer.
            if ((csQueryEntryData = csQueryCtlData.GetQueryEntryData(
                HySQueryFieldNames.LOT_ID)) != null)
            {
                csComparerList.Add(new HySDBAFieldComparer(
                    csQueryEntryData, sGetLotID));
            }

            if ((csQueryEntryData = csQueryCtlData.GetQueryEntryData(
                HySQueryFieldNames.PRESERVED_PERIOD_MODIFY_TIME)) != null)
            {
                csComparerList.Add(new HySDBAFieldComparer(csQueryEntryData,
                    sGetPreservedPeriodModifyTime));
            }

            // If none of the known fields is present, the list stays empty, and SearchData then
            // accepts every record.
            return;
        }

        //==============================================================================
        /// <summary>
        /// DB以下のサブフォルダパスを取得する
        /// </summary>
        /// 
        /// <param name="csStockData">
        /// 登録データ
        /// </param>
        ///
        /// <returns>サブフォルダパス文字列。サブフォルダなしは""。</returns>
        //==============================================================================
        protected
        virtual
        string
        GetSubFolderPath(HySStockData csStockData)
        {
            // The default stores every data file directly in the DB path. A non-empty result
            // becomes part of both the file path and the stored relative physical name.
            return String.Empty;
        }

        //==============================================================================
        /// <summary>
        /// 登録の際の一意制約チェックをする
        /// </summary>
        /// 
        /// 登録の際の一意制約チェックをする<br />
        /// <br />
        /// 注意：ID重複チェックはする前提(IDは必ずユニーク)<br />
        ///
        /// <returns>
        /// true: 問題なし
        /// false: 一意制約に違反している
        /// </returns>
        //==============================================================================
        protected
        virtual
        bool
        AdditionalDuplicateCheck(HySStockMetaDataList csMetaDataList, 
        HySStockData csStockData)
        {
            // Called once for each new item against the list as it was read, before any item of
            // the batch has been added. The base version accepts everything.
            return true;
        }

        //==============================================================================
        /// <summary>
        /// UpdatePartial()を許可するかどうか。
        /// </summary>
        /// 
        /// <param name="csModifyData">
        /// 変更内容
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了
        /// false: 異常終了
        /// </returns>
        //==============================================================================
        protected
        virtual
        bool
        CheckUpdatePartialParameter(HySDataHashTable csModifyData)
        {
            // Returning false makes UpdatePartial fail before it takes any lock.
            HySDBALog.WriteOnline(m_csMyClassName, "CheckUpdatePartialParameter",
                "UpdatePartial() not supported");
            return false;
        }

        //==============================================================================
        /// <summary>
        /// UpdatePartial()の値適用。
        /// </summary>
        /// 
        /// <param name="csStockData">
        /// 変更を適用するデータ
        /// </param>
        /// <param name="csModifyData">
        /// 変更内容
        /// </param>
        //==============================================================================
        protected
        virtual
        void
        ApplyUpdatePartialParameter(HySStockData csStockData, HySDataHashTable csModifyData)
        {
        }

        //==============================================================================
        /// <summary>
        /// 今日の日付(0時)を1970/1/1からの秒数の時刻で返す
        /// </summary>
        /// 
        ///
        /// <returns>
        /// 今日の日付
        /// </returns>
        //==============================================================================
        protected
        HySTime
        GetToday()
        {
            // Counts whole seconds from the parsed epoch string to local midnight of the current
            // day. For example, two days after the epoch this gives 172800.
            DateTime unixDate = DateTime.Parse("1/1/1970 0:0:0");
            TimeSpan gap;
            gap = DateTime.Today - unixDate;
            // Because DateTime.Today has no time part, every call on the same day returns the same
            // value. A batch registered in one call therefore shares one time stamp.
            return new HySTime((long)gap.TotalSeconds);
        }

        //==============================================================================
        /// <summary>
        /// 検索する
        /// </summary>
        /// 
        /// <param name="csMetaDataList">
        /// 管理情報ファイル
        /// </param>
        /// <param name="csQueryCtlData">
        /// 検索条件
        /// </param>
        /// <param name="csStockDataList">
        /// 検索結果
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了
        /// false: 異常終了
        /// </returns>
        //==============================================================================
        private bool SearchData(HySStockMetaDataList csMetaDataList,
        HySQueryCtlData csQueryCtlData, out HySStockDataList csStockDataList)
        {
            // Assigned before the work starts, so a failure part-way leaves the caller with the
            // matches found so far, together with a false result.
            csStockDataList = new HySStockDataList();
            List<HySDBAFieldComparer> csComparers = new List<HySDBAFieldComparer>();
            // Comparers are rebuilt on each search from the query, so changes to PrepareQuery in a
            // subclass apply at once.
            PrepareQuery(csQueryCtlData, ref csComparers);
            foreach (HySStockMetaData record in csMetaDataList)
            {
                // Matching always runs on the metadata copy kept in the list. The data file is
                // opened only for records that pass.
                HySStockData csStockData = record.GetStockData();
                bool match = true;
                // Stops at the first comparer that fails, so later extractors are not evaluated
                // for that record.
                foreach (HySDBAFieldComparer csComp in csComparers)
                {
                    if (csComp.Evaluate(csStockData) == false)
                    {
                        match = false;
                        break;
                    }
                }
                if (match == true)
                {
                    // With metadata-only the metadata copy itself is returned, which is what the
                    // query-based Delete relies on.
                    if (csQueryCtlData.GetIsMetaDataOnly() == false)
                    {
                        string filename = Path.Combine(GetDBPath(),
                            record.GetPhysicalName().ToString());
                        // Each data file is locked read-only just for the time it takes to read
                        // it. A lock failure ends the whole search with false.
                        HySDBALockFile lockFile = new HySDBALockFile();
                        if (lockFile.Lock(filename, HySDBALockFile.LockMode.FOR_READONLY)
                        == false)
                        {
                            return false;
                        }
                        try
                        {
                            // The full record from the file replaces the metadata copy. If the
                            // file cannot be opened, ReadStockDataFile returns null and that null
                            // is added to the result.
                            csStockData = ReadStockDataFile(new HySString(filename));
                        }
                        finally
                        {
                            lockFile.UnLock();
                        }
                    }
                    csStockDataList.AddLast(csStockData);
                }
            }
            return true;
        }

        //==============================================================================
        /// <summary>
        /// 管理情報ファイルを読み込みます。
        /// </summary>
        /// 
        ///
        /// <returns>管理情報クラスオブジェクト</returns>
        //==============================================================================
        private HySStockMetaDataList ReadMetaDataListFile()
        {
            // A missing file means a database with no records yet, not an error. Every caller
            // handles the empty list as a normal case.
            if (File.Exists(MetaDataListFilePath) == false)
            {
                return new HySStockMetaDataList();
            }

            HySFile Fileobj = new HySFile(MetaDataListFilePath);

            // A non-zero result from Open counts as failure. Null is returned, and every caller
            // turns it into a false result.
            if (Fileobj.Open(HySFile.OPEN_MODE.OPEN,
            HySFile.READ_WRITE_MODE.READ,
            HySFile.DIRECTORY_MODE.NOT_MK_DIR) != 0)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "ReadMetaDataListFile", 
                    "ファイルオープン失敗: " + MetaDataListFilePath);
                return null;
            }

            // The whole list is read as one serialized object, so each operation works on a
            // complete in-memory snapshot taken under the lock.
            HySStockMetaDataList buf = (HySStockMetaDataList)Fileobj.DataRead();
            Fileobj.Close();

            return buf;
        }

        //==============================================================================
        /// <summary>
        /// 登録データファイルを読み込む。
        /// </summary>
        /// 
        /// <param name="csFilePath">
        /// 登録データファイルのパス名
        /// </param>
        ///
        /// <returns>
        /// データオブジェクト
        /// </returns>
        //==============================================================================
        private HySStockData ReadStockDataFile(HySString csFilePath)
        {

            // Opened read-only with no directory creation. Callers pass an absolute path made from
            // GetDBPath and the stored physical name.
            HySFile csFile = new HySFile(csFilePath);

            if (csFile.Open(HySFile.OPEN_MODE.OPEN,
            HySFile.READ_WRITE_MODE.READ,
            HySFile.DIRECTORY_MODE.NOT_MK_DIR) != 0)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "ReadStockDataFile", 
                    "ファイルオープン失敗: " + csFilePath);
                // Null here makes GetDataCommon fail, but SearchData does not check for it.
                return null;
            }

            HySStockData buf = (HySStockData)csFile.DataRead();
            csFile.Close();

            return buf;
        }

        //==============================================================================
        /// <summary>
        /// 管理情報ファイルパスを作る
        /// </summary>
        /// 
        /// <param name="csFilename">
        /// 管理情報のファイル名
        /// </param>
        ///
        /// <returns>
        /// 管理情報ファイルのパス名
        /// </returns>
        //==============================================================================
        private string
        CreateMetaDataListFilePath(string csFilename)
        {
            // Both the real and temporary list files live directly in the DB path, not in any
            // sub-folder.
            return Path.Combine(GetDBPath(), csFilename);
        }

        //==============================================================================
        /// <summary>
        /// 登録データファイルのパスを作る
        /// </summary>
        /// 
        /// <param name="csSubFolderPath">
        /// DB以下のサブフォルダパス
        /// </param>
        /// <param name="csFilePath">
        /// 作成した登録データファイルのパス
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了
        /// false: 異常終了<br/>
        /// </returns>
        //==============================================================================
        private bool
        CreateDataFilePath(string csSubFolderPath, out string csFilePath)
        {
            csFilePath = null;
            // The DB path is resolved on each call, while the list file paths above are cached.
            string dbpath = GetDBPath();
            string dir = Path.Combine(dbpath, csSubFolderPath);
            bool success = false;
            // Tries up to 10 random names. A name is accepted when the directory does not exist
            // yet, because no file can collide there, or when no file with that name exists.
            for (int retry = 10; retry > 0; retry--)
            {
                // Path.GetRandomFileName gives a random name with a dot inside. For example,
                // prefix "D_", random "abcd1234.xyz" and extension ".dat" give
                // "D_abcd1234.xyz.dat". This still matches CleanUp's "prefix*extension" wildcard.
                string filename
                    = String.Format("{0}{1}{2}",
                    DataFilePrefix, Path.GetRandomFileName(), DataFileExtension);
                string filepath = Path.Combine(dir, filename);
                if ((Directory.Exists(dir) == false)
                || (File.Exists(filepath) == false))
                {
                    success = true;
                    csFilePath = filepath;
                    break;
                }
            }
            // Ten collisions in a row is the only failure case. Nothing has been written yet, so
            // the caller can simply return false.
            if (success == false)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "CreateDataFilePath",
                "登録データ本体ファイルパス作成失敗");
            }
            return success;
        }

        //==============================================================================
        /// <summary>
        /// 登録データ格納先のディレクトリ名を取得する
        /// </summary>
        /// 
        ///
        /// <returns>登録データ格納先のディレクトリ名</returns>
        //==============================================================================
        private string GetDBPath()
        {
            // Joined by plain string concatenation, so GetDBBasePath must supply any separator
            // needed between the two parts.
            string dbdir = HySEnvInf.GetDBDirectory().ToString();
            return dbdir + this.DBBasePath;
        }

        //==============================================================================
        /// <summary>
        /// ファイルに内容を保存する
        /// </summary>
        /// 
        /// <param name="csFilePath">
        /// ファイル名
        /// </param>
        /// <param name="csData">
        /// 内容
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了
        /// false: 異常終了
        /// </returns>
        //==============================================================================
        private bool SaveFile(string csFilePath, HySDataRoot csData)
        {
            HySFile Fileobj = new HySFile(csFilePath);
            // Opened with the CREATE_NEW and MK_DIR modes. The same method writes data files,
            // which may lie in new sub-folders, and the temporary list file.
            if (Fileobj.Open(HySFile.OPEN_MODE.CREATE_NEW,
            HySFile.READ_WRITE_MODE.WRITE,
            HySFile.DIRECTORY_MODE.MK_DIR) != 0)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "SaveFile", 
                    "HySFile.Open() error", "FilePath", csFilePath);
                return false;
            }

            // Write failures and exceptions both become false, after logging, so callers only need
            // to check the return value.
            try
            {
                if (Fileobj.DataWrite(csData) == false)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "SaveFile", 
                        "HySFile.DataWrite() error", "FilePath", csFilePath);
                    return false;
                }
            }
            catch (Exception ex)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "SaveFile", 
                    "HySFile.DataWrite() exception", "FilePath", csFilePath,
                    "exception", ex);
                return false;
            }
            finally
            {
                // The file is closed on every path after a successful open, including the failure
                // returns above.
                Fileobj.Close();
            }
            return true;
        }

        //==============================================================================
        /// <summary>
        /// ファイル削除
        /// </summary>
        /// 
        /// <param name="csFilename">
        /// 削除するファイル名
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了
        /// false: 異常終了
        /// </returns>
        //==============================================================================
        private bool DeleteFile(string csFilename)
        {
            // Exceptions are logged and turned into false. Most callers ignore the result, because
            // a leftover file is later removed by CleanUp or simply remains.
            try
            {
                HySDBAFileIOWrapper.FileDelete(csFilename);
            }
            catch (Exception e)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "DeleteFile", 
                    "HySDBAFileIOWrapper.FileDelete() exception", 
                    "Filename", csFilename,"exception", e);
                return false;
            }
            return true;
        }

        //==============================================================================
        /// <summary>
        /// 管理情報ファイル更新
        /// </summary>
        /// 
        ///
        /// <returns>
        /// true: 正常終了
        /// false: 異常終了
        /// </returns>
        //==============================================================================
        private bool UpdateMetaDataListFile()
        {
            // This is the single step that makes a write visible. Until it succeeds, the old list
            // file stays in effect.
            try
            {
                // 既存の管理情報リストファイルはテンポラリで置き換える
                if (File.Exists(MetaDataListFilePath))
                {
                     // When a list file already exists, the temporary file replaces it. A null
                     // third argument is passed to the wrapper.
                     HySDBAFileIOWrapper.FileReplace(TmpMetaDataListFilePath, 
                        MetaDataListFilePath, null);
                }
                else
                {
                    // On the first write there is nothing to replace, so the temporary file is
                    // moved into place instead.
                    HySDBAFileIOWrapper.FileMove(TmpMetaDataListFilePath, MetaDataListFilePath);
                }
            }
            catch (Exception e)
            {
                // On failure, each caller deletes the temporary file and any new data files it
                // created, then returns false.
                HySDBALog.WriteOnline(m_csMyClassName, "UpdateMetaDataListFile", 
                    "HySDBAFileIOWrapper.FileReplace()/FileMove() exception", 
                    "path-from", TmpMetaDataListFilePath, "path-to", MetaDataListFilePath,
                    "exception", e);
                return false;
            }
            return true;
        }

        //==============================================================================
        /// <summary>
        /// 管理情報のダンプを作る
        /// </summary>
        /// 
        /// <param name="csMetaDataList">
        /// 管理情報クラスの配列
        /// </param>
        //==============================================================================
        private void DumpMetaDataListFile(HySStockMetaDataList csMetaDataList)
        {
            // The dump file sits next to the management file and is always rebuilt in full from
            // the list in memory.
            string dumpfile = Path.Combine(GetDBPath(), MetaDataListDumpFileName);
            try
            {
                // An empty store leaves no dump file, just as CleanUp leaves no management file in
                // that case.
                if (csMetaDataList.GetCount() == 0)
                {
                    // データがないときはファイルを未作成
                    if (File.Exists(dumpfile) == true)
                    {
                        DeleteFile(dumpfile);
                    }
                }
                else
                {
                    // Overwrites any previous dump with the code page 932 encoding. The first line
                    // is a column header.
                    using (StreamWriter dump
                    = new StreamWriter(dumpfile, false, Encoding.GetEncoding(932)))
                    {
                        dump.WriteLine("ユニークID, 登録データ本体ファイル名, その他付加情報");
                        // One line per record in the list's enumeration order. See CreateDumpLine
                        // for the format.
                        foreach (HySStockMetaData record in csMetaDataList)
                        {
                            dump.WriteLine(CreateDumpLine(record).ToString());
                        }
                        dump.Close();
                    }
                }
            }
            catch (Exception e)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "DumpMetaDataListFile", 
                    "warning: exception occured",
                    "DumpFilePath", dumpfile, "exception", e);
                // ダンプに失敗しても修復できないので、
                // ダンプのエラーは呼び出し元へ返さない。
            }
        }

        //==============================================================================
        /// <summary>
        /// ダンプ1行枠を作る
        /// </summary>
        /// 
        /// <param name="csRecord">
        /// 管理情報クラスオブジェクト1件
        /// </param>
        ///
        /// <returns>
        /// 管理情報ダンプ1行 
        /// </returns>
        //==============================================================================
        private
        HySString CreateDumpLine(HySStockMetaData csRecord)
        {
            // Builds "ID, physical name, {key=value,...}". For example, an ID "X1", the name
            // "D_a.dat" and key info {b: HySLong 5, a: HySString "q"} give "X1, D_a.dat,
            // {a=q,b=5}".
            HySStockData stock = csRecord.GetStockData();
            StringBuilder buf = new StringBuilder();
            buf.Append(stock.GetID().ToString());
            buf.Append(", ");

            buf.Append(csRecord.GetPhysicalName().ToString());

            buf.Append(", {");
            // GetKeyInfo reports the entry count through cnt. A count of zero leaves the braces
            // empty, as in "X1, D_a.dat, {}".
            long cnt = 0;
            HySDataHashTable table = stock.GetKeyInfo(ref cnt);
            // A SortedList is used so keys are printed in the order of its default string
            // comparer, not in hash-table order. This keeps dumps of the same data stable.
            SortedList<string, HySString> list = new SortedList<string, HySString>();
            if (cnt > 0)
            {
                HySDataLinkedList keys = table.GetKeyList();
                keys.SetCursorFirst();
                for (long i = 0; i < cnt; i++)
                {
                    HySString key = (HySString)keys.GetCursorData();
                    // The cursor is advanced right after reading, so exactly cnt keys are taken
                    // from the key list.
                    keys.MoveCursorNext();
                    list.Add(key.ToString(), key);
                }
            }
            List<string> pairs = new List<string>();
            foreach (string id in list.Keys)
            {
                HySString key = list[id];
                HySDataRoot value = table.GetObject(key);
                string valuestring = null;
                // Known value types get their own formatting. HySTime uses the calendar format
                // instead of its raw seconds.
                if (value is HySString)
                {
                    valuestring = ((HySString)value).ToString();
                }
                else if (value is HySID)
                {
                    valuestring = ((HySID)value).ToString();
                }
                else if (value is HySObjectKind)
                {
                    valuestring = ((HySObjectKind)value).ToString();
                }
                else if (value is HySTime)
                {
                    valuestring = HySCalendar.ToString(
                        (HySTime)value, HySCalendar.FORMAT.lSW_YEAR);
                }
                else if (value is HySLong)
                {
                    // HySLong prints its numeric field directly, for example 5 becomes "5".
                    valuestring = ((HySLong)value).m_lValue.ToString();
                }
                else if (value != null)
                {
                    // その他の型は既定の文字列表現を使う
                    valuestring = value.ToString();
                }
                // Keys whose value is null are left out of the braces entirely.
                if (valuestring != null)
                {
                    pairs.Add(String.Format("{0}={1}", key.ToString(), valuestring));
                }
            }
            // Pairs are joined by "," with no space, unlike the ", " between the first three
            // columns.
            buf.Append(string.Join(",", pairs.ToArray()));

            buf.Append("}");
            return new HySString(buf.ToString());
        }

        //==============================================================================
        /// <summary>
        /// フォルダ以下の不要物を消す
        /// </summary>
        /// 
        /// <param name="csMetaDataList">
        /// 管理情報クラスオブジェクト
        /// </param>
        //==============================================================================
        private void CleanUp(HySStockMetaDataList csMetaDataList)
        {
            // Called only after a successful list swap, so the list passed in is the one now on
            // disk. Any exception is logged and ignored.
            try
            {
                // 管理情報が空っぽなら、ファイルを作りたくない
                if ((csMetaDataList.GetCount() == 0) && (File.Exists(MetaDataListFilePath) == true))
                {
                    // Runs right after UpdateMetaDataListFile has written an empty list, so an
                    // empty store ends with no management file, which ReadMetaDataListFile treats
                    // as empty.
                    DeleteFile(MetaDataListFilePath);
                }
                string dbpath = GetDBPath();
                // Used as a set of referenced relative physical names. The values are unused.
                Hashtable files = new Hashtable();
                foreach (HySStockMetaData record in csMetaDataList)
                {
                    files[record.GetPhysicalName().ToString()] = null;
                }
                // Only files that match prefix*extension are considered. Management, temporary,
                // dump and lock files are not touched unless their names happen to match this
                // pattern.
                string filter = string.Format("{0}*{1}", DataFilePrefix, DataFileExtension);
                // Searches all sub-folders, because GetSubFolderPath can place data files below
                // the DB path.
                string[] todelete 
                    = Directory.GetFiles(dbpath, filter, SearchOption.AllDirectories);
                foreach (string onedelete in todelete)
                {
                    // Turns the absolute path back into the stored relative form. For example,
                    // base B and file B + "\sub\D_a.dat" give "\sub\D_a.dat", and the leading
                    // separator is then removed to match "sub\D_a.dat".
                    string filename = onedelete.Replace(dbpath, "");
                    if (filename.StartsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        filename = filename.Remove(0, 1);
                    }
                    // Any data file that the current list does not reference is deleted. This
                    // removes the old files of updates and deletes, and files left behind by
                    // failed writes.
                    if (files.Contains(filename) == false)
                    {
                        DeleteFile(onedelete);
                    }
                }
            }
            catch (Exception e)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "CleanUp", 
                    "warning: exception occured", "exception", e);
                // 削除に失敗しても、残っているゴミが見えないだけなので
                // CleanUp()については成功、失敗の返却値はなく、
                // 内部で必ず例外処理する実装にする。
            }
        }

        //==============================================================================
        /// <summary>
        /// データをまとめて登録する
        /// </summary>
        /// 
        /// <param name="csStockDataList">
        /// 登録するデータの配列
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了
        /// false: 異常終了
        /// </returns>
        //==============================================================================
        private bool RegisterNewList(HySStockDataList csStockDataList)
        {
            // 管理情報リストファイルをロックする
            HySDBALockFile csLockFile = new HySDBALockFile();
            // One for-modify lock covers the duplicate check, all file writes and the swap, so the
            // check cannot be undone by another writer before the swap.
            if (csLockFile.Lock(MetaDataListFilePath,
            HySDBALockFile.LockMode.FOR_MODIFY) == false)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "RegisterNewList", 
                    "HySDBALockFile.Lock() error");
                return false;
            }
            try
            {
                // 管理情報リストファイル読み込み
                HySStockMetaDataList csMetaDataList = ReadMetaDataListFile();
                // Null means the list file exists but could not be opened. A missing file gives an
                // empty list and registration proceeds.
                if (csMetaDataList == null)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "RegisterNewList", 
                        "ReadMetaDataListFile() error");
                    return false;
                }

                // 重複チェック
                csStockDataList.SetCursorFirst();
                // First pass: every item is checked before any file is written, so one conflicting
                // item rejects the whole batch with no side effects.
                long cnt = csStockDataList.GetCount();
                for (long i = 0; i < cnt; i++)
                {
                    HySStockData csStockData = (HySStockData)csStockDataList.GetCursorData();
                    HySID id = csStockData.GetID();
                    // Checked against the stored list only. Items are added to the list in the
                    // second pass.
                    if (csMetaDataList.Contains(id) == true)
                    {
                        HySDBALog.WriteOnline(m_csMyClassName, "RegisterNewList", 
                            "data already exists", "ID", id);
                        return false;
                    }
                    // Lets subclasses enforce more uniqueness rules. It sees the list as it was
                    // read, without the other items of this batch.
                    if (AdditionalDuplicateCheck(csMetaDataList, csStockData) == false)
                    {
                        HySDBALog.WriteOnline(m_csMyClassName, "RegisterNewList", 
                            "AdditionalDuplicateCheck() error");
                        return false;
                    }
                    csStockDataList.MoveCursorNext();
                }

                // 登録データ1件ずつの処理
                csStockDataList.SetCursorFirst();
                // One time value is computed for the whole batch, so every item gets the same
                // register and modify time.
                HySTime today = GetToday();
                for (long i = 0; i < cnt; i++)
                {
                    HySStockData csStockData
                        = (HySStockData)csStockDataList.GetCursorData();
                    string subfolderpath = GetSubFolderPath(csStockData);
                    // These fields are set on the caller's objects before saving, so the caller's
                    // instances carry the new times after the call.
                    csStockData.SetRegisertTime(today);
                    csStockData.SetPreservedPeriodModifyTime(today);
                    
                    // 登録データファイルを作る
                    string filepath;
                    // A failure part-way leaves earlier files of the batch unreferenced on disk.
                    // They are removed by a later CleanUp because the list on disk never named
                    // them.
                    if (CreateDataFilePath(subfolderpath, out filepath) == false)
                    {
                        HySDBALog.WriteOnline(m_csMyClassName, "RegisterNewList", 
                            "CreateDataFilePath() error");
                        return false;
                    }
                    if (SaveFile(filepath, csStockData) == false)
                    {
                        HySDBALog.WriteOnline(m_csMyClassName, "RegisterNewList",
                            "SaveFile() error", "DataFilePath", filepath);
                        return false;
                    }

                    // 管理情報を作る
                    HySID id = csStockData.GetID();
                    // Stored relative to the DB path, so the same string is joined with GetDBPath
                    // when reading and compared directly in CleanUp.
                    HySString filename 
                        = new HySString(Path.Combine(subfolderpath, Path.GetFileName(filepath)));
                    HySStockMetaData record = new HySStockMetaData(csStockData, filename);
                    // Added in memory only. The batch becomes visible all at once when the
                    // temporary list is swapped in.
                    csMetaDataList.AddData(id, record);

                    csStockDataList.MoveCursorNext();
                }

                // テンポラリ管理情報リストファイルを作る
                if (SaveFile(TmpMetaDataListFilePath, csMetaDataList) == false)
                {
                    // The management file is unchanged here. Only unreferenced data files remain.
                    HySDBALog.WriteOnline(m_csMyClassName, "RegisterNewList",
                        "SaveFile() error", "TmpMetaDataListFilePath", TmpMetaDataListFilePath);
                    return false;
                }

                // 管理情報リストファイルを更新する
                if (UpdateMetaDataListFile() == false)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "RegisterNewList",
                        "UpdateMetaDataListFile() error");
                    // Removing the temporary file restores the previous state. The new data files
                    // are removed by a later CleanUp.
                    DeleteFile(TmpMetaDataListFilePath);
                    return false;
                }

                // クリーンアップ
                CleanUp(csMetaDataList);

                // 管理情報ダンプファイル作成
                DumpMetaDataListFile(csMetaDataList);

                return true;
            }
            finally
            {
                csLockFile.UnLock();
            }
        }

        //==============================================================================
        /// <summary>
        /// データを取得する
        /// </summary>
        /// 
        /// <param name="csIDs">
        /// 検索キーの配列
        /// </param>
        /// <param name="csStockDataList">
        /// 取得データの配列
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了
        /// false: 異常終了
        /// </returns>
        //==============================================================================
        private bool
        GetDataCommon(HySIdentifier[] csIDs, out HySStockDataList csStockDataList)
        {
            // Assigned before locking, so early failures still return an empty list object rather
            // than null. GetData and GetDataList replace it with null on failure.
            csStockDataList = new HySStockDataList();
            // 管理情報リストファイルをロックする
            HySDBALockFile csLockFile = new HySDBALockFile();
            // The list lock is held while the data files are read, so a writer cannot delete a
            // listed file in the middle of the read.
            if (csLockFile.Lock(MetaDataListFilePath,
            HySDBALockFile.LockMode.FOR_READONLY) == false)
            {
                HySDBALog.WriteOnline(m_csMyClassName, "GetDataCommon", 
                    "HySDBALockFile.Lock() error");
                return false;
            }
            try
            {
                // 管理情報リストファイル読み込み
                HySStockMetaDataList csMetaDataList = ReadMetaDataListFile();
                if (csMetaDataList == null)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "GetDataCommon", 
                        "ReadMetaDataListFile() error");
                    return false;
                }

                // IDs are read in array order, and results are appended in that same order.
                // Repeated IDs are read and returned again.
                foreach (HySIdentifier csIDbase in csIDs)
                {
                    // The cast requires every identifier to be a HySID.
                    HySID id = (HySID)csIDbase;
                    if (csMetaDataList.Contains(id) == false)
                    {
                        HySDBALog.WriteOnline(m_csMyClassName, "GetDataCommon", 
                            "data not exists", "ID", id);
                        return false;
                    }
                    HySStockMetaData csMetaData = csMetaDataList.GetData(id);
                    // The stored physical name is relative, so it is joined with the current DB
                    // path to get the absolute file path.
                    string filename = Path.Combine(GetDBPath(),
                        csMetaData.GetPhysicalName().ToString());

                    // A separate read-only lock on each data file. A failure stops the whole call
                    // with false, without logging.
                    HySDBALockFile lockFile = new HySDBALockFile();
                    if (lockFile.Lock(filename, HySDBALockFile.LockMode.FOR_READONLY)
                    == false)
                    {
                        return false;
                    }
                    try
                    {
                        HySStockData csStockData
                            = ReadStockDataFile(new HySString(filename));
                        // An unreadable data file fails the whole request, so a true result never
                        // contains null entries.
                        if (csStockData == null)
                        {
                            return false;
                        }
                        csStockDataList.AddLast(csStockData);
                    }
                    finally
                    {
                        lockFile.UnLock();
                    }
                }
                // Reached only when every ID was found and read.
                return true;
            }
            finally
            {
                csLockFile.UnLock();
            }
        }

        //==============================================================================
        /// <summary>
        /// データを削除する
        /// </summary>
        /// 
        /// <param name="csIDs">
        /// 削除対象の配列
        /// </param>
        ///
        /// <returns>
        /// true: 正常終了
        /// false: 異常終了<br />
        /// </returns>
        //==============================================================================
        private bool DeleteCommon(HySIdentifier[] csIDs)
        {
            // 管理情報リストファイルをロックする
            HySDBALockFile csLockFile = new HySDBALockFile();
            // Lock failure returns false without a log entry, unlike the other operations.
            if (csLockFile.Lock(MetaDataListFilePath,
                HySDBALockFile.LockMode.FOR_MODIFY) == false)
            {
                return false;
            }
            try
            {
                // 管理情報リストファイル読み込み
                HySStockMetaDataList csMetaDataList = ReadMetaDataListFile();
                // A missing list file reads as empty, so any non-empty ID array then fails at the
                // first removal.
                if (csMetaDataList == null)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "DeleteCommon", 
                        "ReadMetaDataListFile() error");
                    return false;
                }

                // 対象データの管理情報を外す
                foreach (HySIdentifier csIDbase in csIDs)
                {
                    HySID id = (HySID)csIDbase;
                    // Removal happens only in memory. An unknown ID aborts before anything is
                    // written, so the stored list stays unchanged.
                    if (csMetaDataList.RemoveData(id) == false)
                    {
                        HySDBALog.WriteOnline(m_csMyClassName, "DeleteCommon", 
                            "HySStockMetaDataList.RemoveData() error", "ID", id);
                        return false;
                    }
                }

                // テンポラリ管理情報リストファイルを作る
                if (SaveFile(TmpMetaDataListFilePath, csMetaDataList) == false)
                {
                    // Data files are not deleted directly here. After a successful swap, CleanUp
                    // removes the files whose entries were dropped.
                    HySDBALog.WriteOnline(m_csMyClassName, "DeleteCommon", 
                        "SaveFile() error", "TmpMetaDataListFilePath", TmpMetaDataListFilePath);
                    return false;
                }

                // 管理情報リストファイルを更新する
                if (UpdateMetaDataListFile() == false)
                {
                    HySDBALog.WriteOnline(m_csMyClassName, "DeleteCommon", 
                        "UpdateMetaDataListFile() error");
                    // The old list stays in effect and every data file is still present, so
                    // nothing else needs rolling back.
                    DeleteFile(TmpMetaDataListFilePath);
                    return false;
                }

                // クリーンアップ
                CleanUp(csMetaDataList);

                // 管理情報ダンプファイル作成
                DumpMetaDataListFile(csMetaDataList);

                // An empty ID array still rewrites the same list, runs CleanUp and rebuilds the
                // dump, then succeeds.
                return true;
            }
            finally
            {
                csLockFile.UnLock();
            }
        }
    }
}
