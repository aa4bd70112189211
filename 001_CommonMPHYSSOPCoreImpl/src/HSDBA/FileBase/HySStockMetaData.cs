/*
 * HySStockMetaData keeps a cloned copy of a stock data record with its data payload removed,
 * together with a physical name and a version string. HySStockMetaDataList maps each HySID to one
 * such entry. After deserialization, OnDeserialization calls PostDeserialize. The list forwards
 * that call to every entry, each entry forwards it to its stock data copy, and each object then
 * resets its own version string to "1.00" if it holds any other value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;

namespace CommonMP.HYSSOP.CoreImpl.HSDBA.FileBase
{
    [Serializable]
    public class HySStockMetaData : HySDataRoot, HySVersionManagement, IDeserializationCallback
    {
        /// <summary>
        /// Works on a clone, so clearing the payload never changes the caller's record. The ID and
        /// preserved period are set from the source onto the clone explicitly.
        /// </summary>
        public HySStockMetaData(HySStockData csStockData, HySString csPhysicalName)
        {
            m_csStockData = (HySStockData)csStockData.Clone();
            m_csStockData.SetID(csStockData.GetID());
            m_csStockData.SetPeservedPeriod(csStockData.GetPeservedPeriod());
            // Removing the payload leaves only header information, so this object holds metadata
            // and not the stored data itself.
            if (m_csStockData.GetData() != null)
            {
                m_csStockData.SetData(null);
            }
            m_csPhysicalName = csPhysicalName;

            // Every new instance is stamped with the current version "1.00".
            SetNowVersion();
        }

        public HySStockData GetStockData()
        {
            return m_csStockData;
        }

        public HySString GetPhysicalName()
        {
            return m_csPhysicalName;
        }

        public string GetDecodedVersion()
        {
            return m_sDecodedVersion;
        }

        public string GetNowVersion()
        {
            return "1.00";
        }

        public void SetNowVersion()
        {
            m_sDecodedVersion = GetNowVersion();
        }

        /// <summary>
        /// The stock data copy is post-processed first. A stored version that differs from "1.00",
        /// including null, is then overwritten, so the version is current after every load.
        /// </summary>
        public virtual void PostDeserialize()
        {
            m_csStockData.PostDeserialize();

            if (GetDecodedVersion() != GetNowVersion())
            {
                SetNowVersion();
            }
        }
        void IDeserializationCallback.OnDeserialization(Object csObj)
        {
            PostDeserialize();
        }

        // Implement ----------------------------
        private HySStockData m_csStockData;
        private HySString m_csPhysicalName;
        private string m_sDecodedVersion;
    }

    [Serializable]
    public class HySStockMetaDataList : HySDataRoot, IEnumerable<HySStockMetaData>, IEnumerable<HySID>, HySVersionManagement, IDeserializationCallback
    {
        public HySStockMetaDataList()
        {
            // The keys are HySID values, so lookups depend on how HySID defines equality and
            // hashing.
            m_csMetaDataTable = new Dictionary<HySID, HySStockMetaData>();

            SetNowVersion();
        }

        public bool Contains(HySID csID)
        {
            return m_csMetaDataTable.ContainsKey(csID);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the ID is already present. Use the indexer
        /// setter to replace an existing entry.
        /// </summary>
        public void AddData(HySID csID, HySStockMetaData csStockMetaData)
        {
            m_csMetaDataTable.Add(csID, csStockMetaData);
        }

        /// <summary>
        /// An ID that is not present throws KeyNotFoundException. Call Contains first if the ID may
        /// be missing.
        /// </summary>
        public HySStockMetaData GetData(HySID csID)
        {
            return m_csMetaDataTable[csID];
        }

        public int GetCount()
        {
            return m_csMetaDataTable.Count;
        }

        public HySStockMetaData this[HySID csID]
        {
            get
            {
                return m_csMetaDataTable[csID];
            }
            set
            {
                m_csMetaDataTable[csID] = value;
            }
        }

        /// <summary>
        /// Always returns true. Removing an ID that is not present is only logged and is not
        /// reported to the caller.
        /// </summary>
        public bool RemoveData(HySID csID)
        {
            if (m_csMetaDataTable.ContainsKey(csID))
            {
                m_csMetaDataTable.Remove(csID);
            }
            else
            {
                HySDBALog.WriteOnline(m_csMyClassName, "RemoveData", 
									  "ID not exists", "ID", csID);
            }

            return true;
        }

        public string GetDecodedVersion()
        {
            return m_sDecodedVersion;
        }

        public string GetNowVersion()
        {
            return "1.00";
        }

        public void SetNowVersion()
        {
            m_sDecodedVersion = GetNowVersion();
        }

        /// <summary>
        /// Each entry is post-processed before this list updates its own version, following the
        /// same order as HySStockMetaData.PostDeserialize.
        /// </summary>
        public virtual void PostDeserialize()
        {
            foreach (HySID csID in m_csMetaDataTable.Keys)
            {
                HySStockMetaData csMetaData = m_csMetaDataTable[csID];
                csMetaData.PostDeserialize();
            }

            if (GetDecodedVersion() != GetNowVersion())
            {
                SetNowVersion();
            }
        }

        void IDeserializationCallback.OnDeserialization(Object csObj)
        {
            PostDeserialize();
        }

        public IEnumerator<HySStockMetaData> GetEnumerator()
        {
            return m_csMetaDataTable.Values.GetEnumerator();
        }

        /// <summary>
        /// The non-generic enumerator yields KeyValuePair entries, while the generic enumerators
        /// yield the entries or the IDs.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_csMetaDataTable.GetEnumerator();
        }

        /// <summary>
        /// Reached only through a cast to IEnumerable&lt;HySID&gt;. A foreach over the list itself
        /// uses the public enumerator, which yields HySStockMetaData.
        /// </summary>
        IEnumerator<HySID> IEnumerable<HySID>.GetEnumerator()
        {
            return m_csMetaDataTable.Keys.GetEnumerator();
        }

        // Implement ---------------------------------------
        private const string m_csMyClassName = "HySStockMetaDataList";
        protected Dictionary<HySID, HySStockMetaData> m_csMetaDataTable;

        private string m_sDecodedVersion;
    }
}
