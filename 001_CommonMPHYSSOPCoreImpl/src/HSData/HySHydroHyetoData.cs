/*
 * Holds the hydrological data of one site: a geographic position ID, a HySGeoPoint, and a table of
 * time-series graphs keyed by the text of a graph HySID. CreateTimeSeriesGraph makes a
 * HySGraphLineTimeSeries for a data kind and stores it. GetTimeSeriesGraph and RemoveGraph rebuild
 * the key from the ID's text in the same way to reach that entry. The graph count and the ID list
 * come from the table's key list, and PostDeserialize restamps the version after deserialization.
 */
using System;
using System.Runtime.Serialization;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.Interface;
using CommonMP.HYSSOP.Interface.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSData
{
    /// <summary>
    ///		実装：水文データフォーマットの実装クラス。
    /// </summary>
    [Serializable]
    public class HySHydroHyetoData : HySDataRoot,
                                     HySVersionManagement,
                                     IDeserializationCallback
    {
        /// <summary>
        ///     水文データを保持するテーブル
        ///     <para>Key : グラフID, Value : HySDataRoot</para>
        ///     HySDataRoot の実装クラスは、現在は独立している。
        /// </summary>
        protected HySDataHashTable m_csDataTable;

        /// <summary>
        ///		地理的位置ＩＤ
        /// </summary>
        protected HySID m_csGeoPosID;

        /// <summary>
        ///		位置
        /// </summary>
        protected HySGeoPoint m_csPosition;

        /// <summary>
        ///		逆シリアル化したバージョン
        /// </summary>
        private string m_sDecodedVersion;

        /// <summary>
        ///		コンストラクタ
        /// </summary>
        public HySHydroHyetoData()
        {
            // ハッシュテーブル初期化
            m_csDataTable = new HySDataHashTable();

			// New objects start at the current version, so PostDeserialize finds nothing to
			// upgrade.
			SetNowVersion();
		}

        /// <summary>
        ///		地理的位置ＩＤをセットする
        /// </summary>
        /// <param name="csID"></param>
        public virtual void SetGeoPosID(HySID csID)
        {
			// The ID and the position are stored by reference and have no link to the graph table.
			m_csGeoPosID = csID;
		}

        /// <summary>
        ///		地理的位置ＩＤを取得する
        /// </summary>
        /// <returns>地理的位置ＩＤ</returns>
        public virtual HySID GetGeoPosID()
        {
			return m_csGeoPosID;
		}

        /// <summary>
        ///		位置をセットする
        /// </summary>
        /// <param name="csPosition">位置</param>
        public virtual void SetPosition(HySGeoPoint csPosition)
        {
			m_csPosition = csPosition;
		}

        /// <summary>
        ///		位置を取得する
        /// </summary>
        /// <returns>位置</returns>
        public virtual HySGeoPoint GetPosition()
        {
			return m_csPosition;
		}

        /// <summary>
        ///		時系列グラフを生成する
        /// </summary>
        /// <param name="csGraphID">			グラフID</param>
        /// <param name="csDataKind">			格納するデータの種類</param>
        /// <returns>HySDataRoot</returns>
        public virtual HySDataRoot CreateTimeSeriesGraph(HySID csGraphID, HySObjectKind csDataKind)
        {
            // The graph is built for csDataKind, and the same object is both stored and returned,
            // so changes through the returned reference show in the table.
            HySDataRoot csGraph = new HySGraphLineTimeSeries(csDataKind);

            // The key is a fresh HySString holding the ID's text, not the object GetString
            // returns.
            HySString csStr = new HySString(csGraphID.GetString().ToString());
            m_csDataTable.AddObject(csStr, csGraph);

            return csGraph;
        }

        /// <summary>
        ///		時系列グラフを削除する
        /// </summary>
        /// <param name="csGraphID">			グラフID</param>
        public virtual void RemoveGraph(HySID csGraphID)
        {
            // Removal builds the key the same way as CreateTimeSeriesGraph.
            HySString csStr = new HySString(csGraphID.GetString().ToString());
            m_csDataTable.DeleteData(csStr);
        }

        /// <summary>
        ///		時系列グラフを取得する
        /// </summary>
        /// <param name="csGraphID">			グラフID</param>
        /// <returns>HySDataRoot</returns>
        public virtual HySDataRoot GetTimeSeriesGraph(HySID csGraphID)
        {
            HySString csStr = new HySString(csGraphID.GetString().ToString());
            // Returned as HySDataRoot with no cast, so no type check happens here.
            return m_csDataTable.GetObject(csStr);
        }

        /// <summary>
        ///		時系列グラフの数を取得する
        /// </summary>
        /// <returns>時系列グラフの数</returns>
        public virtual long GetTimeSeriesGraphNum()
        {
            HySDataLinkedList csKeyList = m_csDataTable.GetKeyList();

            // Counts the table's keys, fetching the key list anew on each call.
            long lCount = csKeyList.GetCount();
            csKeyList = null;

            return lCount;
        }

        /// <summary>
        ///		時系列グラフのＩＤをHySID配列で取得する
        /// </summary>
        /// <returns>時系列グラフのＩＤ</returns>
        public virtual HySID[] GetTimeSeriesGraphIDList()
        {
            HySID[] csList = null;

            HySDataLinkedList csKeyList = m_csDataTable.GetKeyList();

            long lCount = csKeyList.GetCount();
            // An empty table returns null, not an empty array, so callers have to check for null.
            if (lCount > 0)
            {
                csList = new HySID[lCount];

                for (int i = 0; i < lCount; ++i)
                {
                    // Keys are copied into new HySIDs in key-list order; a key that is not a
                    // HySString leaves that slot null.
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
        public virtual void PostDeserialize()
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
            // The formatter calls this once the object graph is complete, so the restored version
            // is available here.
            PostDeserialize();
        }
    }
}
