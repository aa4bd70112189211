/*
 * Loads a project file into structure information. The root node's StartTime, GoalTime and
 * DeltaTime attributes become times, and its Element and Connection children become entries of one
 * root group. ReadProject makes two passes over the children. The first pass builds each element's
 * model information from factory defaults overwritten by the XML, and keys it by ID in a table.
 * The second pass builds the connections and looks up both ends in that table to pick the send and
 * receive patterns. The getters return null until ReadProject has run.
 */
using System.Collections;
using System.Globalization;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.BELVOLOR.Interface;
using CommonMP.BELVOLOR.CoreImpl.Model;

namespace CommonMP.BELVOLOR.CoreImpl.Data.StructInfo
{
    /// <summary>
    /// プロジェクトの構造情報：計算の開始・終了時刻と刻み時間、要素と接続。
    /// プロジェクトファイル（XML）の形：
    /// &lt;Project StartTime GoalTime DeltaTime（秒）&gt;
    ///   &lt;Element ID Name LibraryID ModelKind&gt; &lt;Property&gt;&lt;Info Key Value/&gt;…&lt;/Property&gt; &lt;Initial&gt;…&lt;/Initial&gt; &lt;/Element&gt;
    ///   &lt;Connection ID UpperElement SendPattern LowerElement ReceivePattern TranInfoKind [Dim1 Dim2 Dim3]/&gt;
    /// &lt;/Project&gt;
    /// プロパティと初期値はモデルの既定値に XML の値を上書きし、接続の送信・受信パターンは両端のモデルのプロパティから取る。
    /// </summary>
    public class McStructInfo
    {
        /// <summary>全体のグループ</summary>
        protected McStructGroupElement m_csRootElement;
        /// <summary>計算開始時刻</summary>
        protected HySTime m_csStartTime;
        /// <summary>計算終了時刻</summary>
        protected HySTime m_csGoalTime;
        /// <summary>計算刻み時間</summary>
        protected HySTime m_csDeltaTime;

        /// <summary>全体のグループを取得する</summary>
        public McStructGroupElement GetRootElement()
        {
            return m_csRootElement;
        }
        /// <summary>計算開始時刻を取得する</summary>
        public HySTime GetStartTime()
        {
            return m_csStartTime;
        }
        /// <summary>計算終了時刻を取得する</summary>
        public HySTime GetGoalTime()
        {
            return m_csGoalTime;
        }
        /// <summary>計算刻み時間を取得する</summary>
        public HySTime GetDeltaTime()
        {
            return m_csDeltaTime;
        }
        /// <summary>
        /// プロジェクトファイルを読み込む
        /// </summary>
        /// <param name="csFileName">プロジェクトファイル</param>
        /// <param name="csFactorySet">モデルの既定のプロパティ・初期値を作るファクトリ</param>
        public void ReadProject(HySString csFileName, McModelFactorySet csFactorySet)
        {
            HySXmlNode csProject = new HySXmlReader(csFileName).GetRootNode();
            // ReadSecond throws on a missing or non-numeric attribute, and fields set before the
            // failure keep their new values.
            m_csStartTime = new HySTime(ReadSecond(csProject, "StartTime"));
            m_csGoalTime = new HySTime(ReadSecond(csProject, "GoalTime"));
            m_csDeltaTime = new HySTime(ReadSecond(csProject, "DeltaTime"));
            // The root group has no model information; it only gathers the top-level elements and
            // connections.
            m_csRootElement = new McStructGroupElement(new HySID("Project"), new HySString("Project"), null);
            // Maps the ID attribute text to McModelInfo. A repeated ID replaces the table entry,
            // but both elements still go into the element list.
            Hashtable csModelTbl = new Hashtable();
            HySXmlNodeList csList = csProject.GetChildNodeList();
            // The first pass handles elements only, so every connection in the second pass finds
            // its ends wherever it appears in the file.
            for (long lIdx = 0; lIdx < csList.GetCount(); lIdx++)
            {
                HySXmlNode csNode = csList.GetNode(lIdx);
                if (csNode.GetXmlNode().Name == "Element")
                {
                    HySID csLibraryID = new HySID(csNode.GetAttribute("LibraryID"));
                    HySObjectKind csKind = new HySObjectKind(csNode.GetAttribute("ModelKind"));
                    // Without a Name attribute the ID text is the name; for example, an element
                    // with ID "E1" gets the name E1.
                    HySString csName = new HySString(csNode.GetAttribute("Name") ?? csNode.GetAttribute("ID"));
                    McModelInfo csInfo = new McModelInfo(csLibraryID, null, null, csKind, csName);
                    // The factory default is cast with as, so a result that is not McPropertyInfo
                    // becomes null, and ReadInfo then returns null without reading the XML.
                    csInfo.SetPropertyInfo(ReadInfo(csNode, "Property", csFactorySet.CreateModelPropertyInfo(csLibraryID, csKind) as McPropertyInfo));
                    csInfo.SetInitialInfo(ReadInfo(csNode, "Initial", csFactorySet.CreateModelInitialInfo(csLibraryID, csKind) as McPropertyInfo));
                    csModelTbl[csNode.GetAttribute("ID")] = csInfo;
                    m_csRootElement.GetElementList().AddLast(new McStructElement(new HySID(csNode.GetAttribute("ID")), csName, csInfo));
                }
            }
            // The second pass handles connections and relies on the element table filled above.
            for (long lIdx = 0; lIdx < csList.GetCount(); lIdx++)
            {
                HySXmlNode csNode = csList.GetNode(lIdx);
                if (csNode.GetXmlNode().Name == "Connection")
                {
                    HySID csID = new HySID(csNode.GetAttribute("ID"));
                    HySObjectKind csKind = new HySObjectKind(csNode.GetAttribute("TranInfoKind"));
                    // Transfer properties always come from the system model factory. If the result
                    // is not McCellArrayTranInfoPropertyInfo, no pattern or dimension is set.
                    McCellArrayTranInfoPropertyInfo csProperty = csFactorySet.CreateTranInfoPropertyInfo(McModelLibraryDefine.SYSTEM_MODEL_FACTORY, csKind) as McCellArrayTranInfoPropertyInfo;
                    // An element ID missing from the table gives null here, which skips that end's
                    // pattern.
                    McModelInfo csUpper = csModelTbl[csNode.GetAttribute("UpperElement")] as McModelInfo;
                    McModelInfo csLower = csModelTbl[csNode.GetAttribute("LowerElement")] as McModelInfo;
                    if (csProperty != null && csUpper != null && csUpper.GetPropertyInfo() is McCellModelPropertyInfo)
                    {
                        // The send pattern is looked up by ID in the upstream model's cell
                        // property info; the receive pattern below is found the same way in the
                        // downstream model.
                        csProperty.SetSendTranInfoPattern(((McCellModelPropertyInfo)csUpper.GetPropertyInfo()).GetSendPattern(new HySID(csNode.GetAttribute("SendPattern"))));
                    }
                    if (csProperty != null && csLower != null && csLower.GetPropertyInfo() is McCellModelPropertyInfo)
                    {
                        csProperty.SetReceiveTranInfoPattern(((McCellModelPropertyInfo)csLower.GetPropertyInfo()).GetReceivePattern(new HySID(csNode.GetAttribute("ReceivePattern"))));
                    }
                    if (csProperty != null)
                    {
                        // Omitted dimensions count as 1, so Dim1="10" alone gives 10 × 1 × 1.
                        csProperty.SetDimension(ReadCount(csNode, "Dim1"), ReadCount(csNode, "Dim2"), ReadCount(csNode, "Dim3"));
                    }
                    McModelInfo csTranInfo = new McModelInfo(McModelLibraryDefine.SYSTEM_MODEL_FACTORY, null, null, csKind, csID.GetString());
                    csTranInfo.SetPropertyInfo(csProperty);
                    // The connection ID fills both port ID slots, and the element IDs are rebuilt
                    // from the attribute text.
                    m_csRootElement.GetConnectionList().AddLast(new McStructConnection(csID,
                        new HySID(csNode.GetAttribute("UpperElement")), csID, new HySID(csNode.GetAttribute("LowerElement")), csID, csTranInfo));
                }
            }
        }
        /// <summary>秒数の属性を読む</summary>
        private static double ReadSecond(HySXmlNode csNode, string sName)
        {
            // Invariant culture makes "0.5" parse the same on any locale.
            return double.Parse(csNode.GetAttribute(sName), CultureInfo.InvariantCulture);
        }
        /// <summary>セル数の属性を読む（省略は１）</summary>
        private static long ReadCount(HySXmlNode csNode, string sName)
        {
            // An absent attribute counts as 1, and a present but non-numeric one throws.
            return csNode.GetAttribute(sName) == null ? 1 : long.Parse(csNode.GetAttribute(sName), CultureInfo.InvariantCulture);
        }
        /// <summary>子要素の値で既定の情報を上書きする</summary>
        private static McPropertyInfo ReadInfo(HySXmlNode csNode, string sName, McPropertyInfo csInfo)
        {
            HySXmlNodeList csList = csNode.GetChildNodeList();
            // A null default stops the loop at once and is returned unchanged. Otherwise every
            // child named sName is passed to XmlIN in document order.
            for (long lIdx = 0; lIdx < csList.GetCount() && csInfo != null; lIdx++)
            {
                if (csList.GetNode(lIdx).GetXmlNode().Name == sName)
                {
                    csInfo.XmlIN(csList.GetNode(lIdx));
                }
            }
            return csInfo;
        }
    }
}
