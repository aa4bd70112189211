/*
 * Keeps H-Q graphs (HySGraphHQ) in a hash table keyed by the string form of a location HySID.
 * CreateHQGraph builds a graph for a location and stores it under csPosID.GetString(), and
 * GetHQGraph and RemoveHQGraph look it up with the same key. The count and the ID list are both
 * read from the table's key list. After deserialization, PostDeserialize restamps the version.
 */
using System;
using System.Runtime.Serialization;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
    /// <summary>
    ///		実装：H～Q式のデータフォーマットの実装クラス。
    /// </summary>
    [Serializable]
    public class HySHQData : HySDataRoot,
                             HySVersionManagement,
                             IDeserializationCallback
    {
        /// <summary>
        ///     H～Q式を保持するテーブル
        ///     <para>Key : 地点ID, Value : HySGraphHQ</para>
        ///     HySGraphHQ は、現在は独立している。
        /// </summary>
        protected HySDataHashTable m_csDataTable;

        /// <summary>
        ///		逆シリアル化したバージョン
        /// </summary>
        private string m_sDecodedVersion;

        /// <summary>
        ///		コンストラクタ
        /// </summary>
        public HySHQData()
        {
            // ハッシュテーブル初期化
            m_csDataTable = new HySDataHashTable();

			// New objects start at the current version, so PostDeserialize finds nothing to
			// upgrade.
			SetNowVersion();
		}

        /// <summary>
        ///		H～Q式を生成する
        /// </summary>
        /// <param name="csPosID">場所ID</param>
        /// <returns>生成した HySGraphHQ</returns>
        public virtual HySGraphHQ CreateHQGraph(HySID csPosID)
        {
            // The new graph receives the location ID and is stored under that ID's string; the
            // same object is returned, so changes made through it show in the table.
            HySGraphHQ csHQ = new HySGraphHQ(csPosID);

            HySString csStr = csPosID.GetString();
            m_csDataTable.AddObject(csStr, csHQ);

            return csHQ;
        }

        /// <summary>
        ///		H～Q式を削除する
        /// </summary>
        /// <param name="csPosID">			地点ID</param>
        public virtual void RemoveHQGraph(HySID csPosID)
        {
            HySString csStr = csPosID.GetString();
            // Deletes by the same key CreateHQGraph used.
            m_csDataTable.DeleteData(csStr);
        }

        /// <summary>
        ///		H～Q式を取得する
        /// </summary>
        /// <param name="csPosID">			地点ID</param>
        /// <returns>HySGraphHQ</returns>
        public virtual HySGraphHQ GetHQGraph(HySID csPosID)
        {
            HySString csStr = csPosID.GetString();
            // The value is cast to HySGraphHQ; entries added by CreateHQGraph are of that type, so
            // the cast matches them.
            return (HySGraphHQ)m_csDataTable.GetObject(csStr);
        }

        /// <summary>
        ///		H～Q式の数を取得する
        /// </summary>
        /// <returns>H～Q式の数</returns>
        public virtual long GetHQGraphNum()
        {
            HySDataLinkedList csKeyList = m_csDataTable.GetKeyList();

            // Counts the table's keys, fetching the key list anew on each call.
            long lCount = csKeyList.GetCount();
            csKeyList = null;

            return lCount;
        }

        /// <summary>
        ///		H～Q式の地点ID を HySID 配列で取得する
        /// </summary>
        /// <returns>地点IDの配列</returns>
        public virtual HySID[] GetHQGraphIDList()
        {
            HySID[] csList = null;

            HySDataLinkedList csKeyList = m_csDataTable.GetKeyList();

            long lCount = csKeyList.GetCount();
            // An empty table returns null rather than an empty array, so callers have to check for
            // null.
            if (lCount > 0)
            {
                csList = new HySID[lCount];

                for (int i = 0; i < lCount; ++i)
                {
                    // Each key's text is copied into a new HySID in key-list order; a key that is
                    // not a HySString leaves a null slot at that index.
                    HySString str = csKeyList.GetData(i) as HySString;
                    if (str != null)
                    {
                        csList[i] = new HySID(new HySString(str.ToString()));
                    }
                }
            }
            csKeyList = null;

            return csList;
        }

        /// <summary>
        ///		逆シリアル化したバージョンを取得する
        /// </summary>
        /// <returns>逆シリアル化したバージョン</returns>
        public string GetDecodedVersion()
        {
            return m_sDecodedVersion;
        }

        /// <summary>
        ///		現バージョンを取得する
        /// </summary>
        /// <returns>現バージョン</returns>
        public string GetNowVersion()
        {
            return "1.00";
        }

        /// <summary>
        ///		逆シリアル化したバージョンに現バージョンをセットする
        /// </summary>
        public void SetNowVersion()
        {
            m_sDecodedVersion = GetNowVersion();
        }

        /// <summary>
        ///		バージョンアップを行う
        /// </summary>
        public void PostDeserialize()
        {
            // Only 1.00 exists and needs no conversion; any differing stored version is restamped
            // as current.
            if (GetDecodedVersion() != GetNowVersion())
            {
                switch(GetDecodedVersion())
                {
                    case "1.00":
                        break;
                }

                SetNowVersion();
            }
        }

        /// <summary>
        ///		OnDeserialization オーバーライド（逆シリアル化直後にコール）
        /// </summary>
        /// <param name="csObj">オブジェクト</param>
        void IDeserializationCallback.OnDeserialization(System.Object csObj)
        {
            PostDeserialize();
        }
    }
}
