/*
 * Keeps named model settings in four stores keyed by the same string: a list fixing key order and
 * three tables for label, value kind and value. A key can exist with only a value, registered by
 * SetInfo, or only a label and kind, registered by AddInfoType, so readers must allow for either.
 * Values are stored as double, long or string and converted on read with the invariant culture, so
 * one stored value can be read as any of the three. XmlOUT and XmlIN use the same Info layout, and
 * Clone copies all four stores into new collections.
 */
using System;
using System.Collections;
using System.Globalization;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.Interface.Data;

namespace CommonMP.BELVOLOR.CoreImpl.Data
{
    /// <summary>
    /// プロパティ情報：キー毎の表示名・値の種別・値（登録順を保つ）。
    /// 数値は取得時に int, long, double の間で変換し、キーが無ければ引数を変えない。
    /// </summary>
    [Serializable]
    public class McPropertyInfo : McPropertyInfoRoot
    {
        /// <summary>計算タイムステップのキー</summary>
        public static readonly string TIME_STEP = "TIME_STEP";

        /// <summary>ライブラリID</summary>
        protected HySID m_csLibraryID;
        /// <summary>モデル種別</summary>
        protected HySObjectKind m_csModelKind;
        /// <summary>キー（登録順）</summary>
        protected ArrayList m_csKeyList = new ArrayList();
        /// <summary>表示名</summary>
        protected Hashtable m_csLabel = new Hashtable();
        /// <summary>値の種別</summary>
        protected Hashtable m_csValKind = new Hashtable();
        /// <summary>値</summary>
        protected Hashtable m_csValue = new Hashtable();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public McPropertyInfo(HySID csLibraryID, HySObjectKind csModelKind)
        {
            m_csLibraryID = csLibraryID;
            m_csModelKind = csModelKind;
        }
        /// <summary>ライブラリIDを取得する</summary>
        public HySID GetLibraryID()
        {
            return m_csLibraryID;
        }
        /// <summary>モデル種別を取得する</summary>
        public HySObjectKind GetModelKind()
        {
            return m_csModelKind;
        }
        /// <summary>
        /// キーを登録する（登録済みなら表示名と種別を置き換える）
        /// </summary>
        public void AddInfoType(string sKey, string sLabel, McDefine.ValKind eKind)
        {
            // A duplicate key keeps its original position in the order; only its label and kind
            // are replaced.
            if (!m_csKeyList.Contains(sKey))
            {
                m_csKeyList.Add(sKey);
            }
            m_csLabel[sKey] = sLabel;
            m_csValKind[sKey] = eKind;
        }
        /// <summary>
        /// キーを削除する
        /// </summary>
        public void RemoveInfoType(string sKey)
        {
            // Removing an absent key does nothing in any of the four stores.
            m_csKeyList.Remove(sKey);
            m_csLabel.Remove(sKey);
            m_csValKind.Remove(sKey);
            m_csValue.Remove(sKey);
        }
        /// <summary>値を設定する</summary>
        public void SetInfo(string sKey, double dValue)
        {
            SetValue(sKey, dValue);
        }
        /// <summary>値を設定する</summary>
        public void SetInfo(string sKey, long lValue)
        {
            SetValue(sKey, lValue);
        }
        /// <summary>値を設定する</summary>
        public void SetInfo(string sKey, string sValue)
        {
            SetValue(sKey, sValue);
        }
        /// <summary>値を設定する（未登録のキーは登録する）</summary>
        protected void SetValue(string sKey, object csValue)
        {
            // Keys first seen here are appended to the order without a label or kind; a later
            // value of another type replaces the old one.
            if (!m_csKeyList.Contains(sKey))
            {
                m_csKeyList.Add(sKey);
            }
            m_csValue[sKey] = csValue;
        }
        /// <summary>値を取得する（無ければ変えない）</summary>
        public bool GetInfo(string sKey, ref double dValue)
        {
            // The Hashtable indexer yields null for a missing key, so a missing key returns false
            // and leaves the argument unchanged.
            object csValue = m_csValue[sKey];
            if (csValue == null)
            {
                return false;
            }
            // A stored string is parsed with the invariant culture, so "1.5" reads as 1.5; a
            // non-numeric string throws FormatException.
            dValue = Convert.ToDouble(csValue, CultureInfo.InvariantCulture);
            return true;
        }
        /// <summary>値を取得する（無ければ変えない）</summary>
        public bool GetInfo(string sKey, ref long lValue)
        {
            object csValue = m_csValue[sKey];
            if (csValue == null)
            {
                return false;
            }
            // Convert.ToInt64 rounds a stored double to the nearest integer, ties to even: 2.5
            // becomes 2 and 3.5 becomes 4.
            lValue = Convert.ToInt64(csValue, CultureInfo.InvariantCulture);
            return true;
        }
        /// <summary>値を取得する（無ければ変えない）</summary>
        public bool GetInfo(string sKey, ref string sValue)
        {
            object csValue = m_csValue[sKey];
            if (csValue == null)
            {
                return false;
            }
            // Numbers are formatted with the invariant culture, so 0.5 reads back as "0.5"
            // whatever the machine's locale.
            sValue = Convert.ToString(csValue, CultureInfo.InvariantCulture);
            return true;
        }
        /// <summary>
        /// 複製を作る
        /// </summary>
        public virtual McPropertyInfoRoot Clone()
        {
            // The copy shares the library ID and model kind references; subclasses override this
            // to keep their own type.
            McPropertyInfo csNew = new McPropertyInfo(m_csLibraryID, m_csModelKind);
            csNew.CopyInf(this);
            return csNew;
        }
        /// <summary>
        /// キー・表示名・種別・値を複写する
        /// </summary>
        protected virtual void CopyInf(McPropertyInfoRoot csOrgObj)
        {
            // The cast throws InvalidCastException if the source is not an McPropertyInfo.
            McPropertyInfo csOrg = (McPropertyInfo)csOrgObj;
            // New collections keep later key or value changes on either object separate, though
            // the stored entries themselves are the same references.
            m_csKeyList = new ArrayList(csOrg.m_csKeyList);
            m_csLabel = new Hashtable(csOrg.m_csLabel);
            m_csValKind = new Hashtable(csOrg.m_csValKind);
            m_csValue = new Hashtable(csOrg.m_csValue);
        }
        /// <summary>
        /// XML要素に書き出す：&lt;Property&gt; の下にキー毎の &lt;Info Key Kind Value&gt;
        /// </summary>
        public virtual HySXmlNode XmlOUT(ref HySXmlWriter csXmlWriter)
        {
            HySXmlNode csNode = csXmlWriter.CreateElement("Property");
            // Info elements follow registration order, so the output order matches the order keys
            // were first added.
            foreach (string sKey in m_csKeyList)
            {
                HySXmlNode csInfo = csXmlWriter.CreateElement("Info");
                csInfo.SetAttribute("Key", sKey);
                // Kind and Value are omitted for keys that lack them, so a key added only through
                // AddInfoType is written with Key and Kind alone.
                if (m_csValKind[sKey] != null)
                {
                    // The enum name, such as LONG, is written; XmlIN compares against the same
                    // names.
                    csInfo.SetAttribute("Kind", m_csValKind[sKey].ToString());
                }
                if (m_csValue[sKey] != null)
                {
                    csInfo.SetAttribute("Value", Convert.ToString(m_csValue[sKey], CultureInfo.InvariantCulture));
                }
                csNode.AppendChild(csInfo);
            }
            return csNode;
        }
        /// <summary>
        /// XML要素から値を読み込む（種別 LONG は整数、FILE_PATH・STRING は文字列、他は実数）
        /// </summary>
        public virtual bool XmlIN(HySXmlNode csPrptyXml)
        {
            HySXmlNodeList csList = csPrptyXml.GetChildNodeList();
            for (long lIdx = 0; lIdx < csList.GetCount(); lIdx++)
            {
                HySXmlNode csInfo = csList.GetNode(lIdx);
                string sKey = csInfo.GetAttribute("Key");
                string sValue = csInfo.GetAttribute("Value");
                // Entries lacking Key or Value are skipped, so keys that XmlOUT wrote without a
                // value are not registered again on read.
                if (sKey == null || sValue == null)
                {
                    continue;
                }
                // The Kind attribute wins; without it the kind already registered for the key is
                // used, and with neither the value is read as a double.
                string sKind = csInfo.GetAttribute("Kind") ?? (m_csValKind[sKey] == null ? null : m_csValKind[sKey].ToString());
                if (sKind == McDefine.ValKind.LONG.ToString())
                {
                    // Example: Kind="LONG" Value="60" stores the long 60, while Value="60" with no
                    // kind stores the double 60.0; malformed numbers throw from Parse.
                    SetInfo(sKey, long.Parse(sValue, CultureInfo.InvariantCulture));
                }
                else if (sKind == McDefine.ValKind.FILE_PATH.ToString() || sKind == McDefine.ValKind.STRING.ToString())
                {
                    SetInfo(sKey, sValue);
                }
                else
                {
                    SetInfo(sKey, double.Parse(sValue, CultureInfo.InvariantCulture));
                }
            }
            // Returns true whenever it finishes; parse failures come out as exceptions, not as
            // false.
            return true;
        }
        /// <summary>
        /// 逆シリアル化後の処理
        /// </summary>
        public virtual void PostDeserialize()
        {
        }
    }
}
