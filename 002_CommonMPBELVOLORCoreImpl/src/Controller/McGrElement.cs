/*
 * Represents a group of simulation elements that is itself an element. It builds child elements,
 * their calculation models and the links between them from a structure description, then passes
 * preparation, property, memory and reset calls down to those children. ModelConstruction is the
 * main entry point: it clears the group, creates each child through the factory set (recursing
 * into nested groups), applies this group's own model settings, moves output-model children to the
 * end of both element lists, and wires the connections. SetCalModel hands these same list objects
 * to a group controller, and run control such as stop, pause, restart, continuity, order checking
 * and data fusion timing is delegated to that controller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Resources;

using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;

using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR.Interface.Controller;

using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Data.FileIO;
using CommonMP.BELVOLOR.CoreImpl.Data.StructInfo;
using CommonMP.BELVOLOR.CoreImpl.Model;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.Interface;

namespace CommonMP.BELVOLOR.CoreImpl.Controller
{
    /// <summary>
    /// A group element whose ports are transfer ports, so outer connections can pass through the
    /// group boundary to its children.
    /// </summary>
    public class McGrElement : McCmnElement
    {
        /// <summary>
        /// The group controller captured by SetCalModel. The other methods shown cast m_csCalModel
        /// again instead of reading this field.
        /// </summary>
        private McGrElementCtl m_csGrElmCtl;

        /// <summary>
        /// Children in calculation order. AddElement fills this list and m_csElementListForCommand
        /// with the same elements, and ModelConstruction moves output-model children to the end of
        /// each. ResetTranInfo, Memorize and Remember walk this list.
        /// </summary>
        protected LinkedList<McElement> m_csElementList = new LinkedList<McElement>();
        /// <summary>
        /// A parallel list holding the same children. GetElement, Prepare and the child counts in
        /// SetProperty and SetOnlineProperty use this list, so it must stay in step with
        /// m_csElementList.
        /// </summary>
        protected LinkedList<McElement> m_csElementListForCommand = new LinkedList<McElement>();
        /// <summary>
        /// Connections owned by this group. They are built by ModelConstruction and searched by ID
        /// in the property setters.
        /// </summary>
        protected LinkedList<McConnection> m_csConnectionList = new LinkedList<McConnection>();

        #region constructor

        public McGrElement()
        {
            // Init is shared by both constructors and only defers to the base initialisation.
            Init();
        }

        public McGrElement(HySIdentifier csID)
            : base(csID)
        {
            Init();
        }

        #endregion

        /// <summary>
        /// Declared with the same name as the base Init. It calls the base version explicitly so
        /// the common element state is set up.
        /// </summary>
        protected void Init()
        {
            base.Init();
        }

        #region manege element

        /// <summary>
        /// Adds the element to both lists, so they keep the same contents in the same order.
        /// Nothing checks for duplicates; an ID added twice appears twice, and ID lookups find the
        /// first copy.
        /// </summary>
        public virtual void AddElement(McElement csAddElement)
        {
            m_csElementList.AddLast(csAddElement);
            m_csElementListForCommand.AddLast(csAddElement);
        }

        /// <summary>
        /// Linear search by ID over the command list. It returns the first match and writes its
        /// zero-based position to lIdx. If nothing matches, it returns null and lIdx stays at -1.
        /// </summary>
        public virtual McElement GetElement(HySIdentifier csID, ref long lIdx)
        {
            // lIdx is reset before the search, so a caller cannot mistake a stale index for a hit.
            lIdx = -1;
            McElement retCmn = null;

            LinkedListNode<McElement> node1 = null;
            McElement cmn = null;
            // The count is taken once up front. The loop advances by Next, so the count and the
            // node walk must agree; neither list changes during the search.
            int nCount = m_csElementListForCommand.Count;
            node1 = m_csElementListForCommand.First;
            for (int ii = 0; ii < nCount; ii++)
            {
                cmn = node1.Value;
                if (cmn.Equal(csID))
                {
                    retCmn = cmn;
                    lIdx = ii;
                    break;
                }
                node1 = node1.Next;
            }
            return retCmn;
        }

        /// <summary>
        /// Removes only the first element with a matching ID from each list, searching the two
        /// lists separately. An ID missing from one list leaves that list unchanged, and no result
        /// is returned.
        /// </summary>
        public virtual void RemoveElement(HySIdentifier csID)
        {
            LinkedListNode<McElement> node1 = null;
            McElement cmn = null;
            int nCount = m_csElementList.Count;
            node1 = m_csElementList.First;
            for (int ii = 0; ii < nCount; ii++)
            {
                cmn = node1.Value;
                if (cmn.Equal(csID))
                {
                    m_csElementList.Remove(node1);
                    break;
                }
                node1 = node1.Next;
            }

            // The second pass repeats the search on the command list, because the earlier removal
            // acted only on m_csElementList.
            nCount = m_csElementListForCommand.Count;
            node1 = m_csElementListForCommand.First;
            for (int ii = 0; ii < nCount; ii++)
            {
                cmn = node1.Value;
                if (cmn.Equal(csID))
                {
                    m_csElementListForCommand.Remove(node1);
                    break;
                }
                node1 = node1.Next;
            }
        }

        /// <summary>
        /// Empties both element lists together so they stay parallel. Connections and ports are not
        /// touched.
        /// </summary>
        public virtual void ClearElement()
        {
            m_csElementList.Clear();
            m_csElementListForCommand.Clear();
        }

        #endregion
        #region connection

        /// <summary>
        /// Appends without checking for duplicate IDs. The return value is always 0.
        /// </summary>
        internal virtual long AddConnection(McConnection csConnection)
        {
            m_csConnectionList.AddLast(csConnection);
            return 0;
        }

        /// <summary>
        /// Returns the first connection whose ID matches, or null if none does.
        /// </summary>
        internal virtual McConnection GetConnection(HySIdentifier csID)
        {
            McConnection csConnection = null;
            LinkedListNode<McConnection> node1 = null;
            McConnection cmn = null;
            int nCount = m_csConnectionList.Count;
            node1 = m_csConnectionList.First;
            for (int ii = 0; ii < nCount; ii++)
            {
                cmn = node1.Value;
                if (cmn.Equal(csID))
                {
                    csConnection = cmn;
                    break;
                }
                node1 = node1.Next;
            }
            return csConnection;
        }

        /// <summary>
        /// Removes only the first matching connection. It returns 0 whether or not anything was
        /// removed.
        /// </summary>
        internal virtual long DeleteConnection(HySIdentifier csID)
        {
            LinkedListNode<McConnection> node1 = null;
            McConnection cmn = null;
            int nCount = m_csConnectionList.Count;
            node1 = m_csConnectionList.First;
            for (int ii = 0; ii < nCount; ii++)
            {
                cmn = node1.Value;
                if (cmn.Equal(csID))
                {
                    m_csConnectionList.Remove(node1);
                    break;
                }
                node1 = node1.Next;
            }
            // The result does not report whether a connection was found.
            return 0;
        }

        /// <summary>
        /// Drops every connection of this group. The connections themselves are not otherwise
        /// touched.
        /// </summary>
        internal virtual void ClearConnection()
        {
            m_csConnectionList.Clear();
        }
        #endregion

        #region port

        /// <summary>
        /// Accepts only transfer send ports. Any other port type is refused with false and never
        /// reaches the base port list.
        /// </summary>
        internal override bool AddSendPort(McPort csSendPort)
        {
            bool bRet = false;
            McSendTrnsPort csTrnsPort = csSendPort as McSendTrnsPort;
            if (csTrnsPort != null)
            {
                bRet = base.AddSendPort(csSendPort);
            }
            return bRet;
        }

        /// <summary>
        /// Same filter for receive ports. A non-transfer port returns false and is not stored.
        /// </summary>
        internal override bool AddReceivePort(McPort csReceivePort)
        {
            bool bRet = false;
            McReceiveTrnsPort csTrnsPort = csReceivePort as McReceiveTrnsPort;
            if (csTrnsPort != null)
            {
                bRet = base.AddReceivePort(csReceivePort);
            }
            return bRet;
        }

        /// <summary>
        /// Overrides the base factory so ports this group creates are transfer ports, which matches
        /// the filter in AddSendPort.
        /// </summary>
        internal override McSendPort CreateSendPort()
        {
            return new McSendTrnsPort();
        }

        internal override McReceivePort CreateReceivePort()
        {
            return new McReceiveTrnsPort();
        }

        /// <summary>
        /// Searches this group's own send ports by ID. The search stops at the first ID match; if
        /// that port is not a transfer port, the result is null even if a later port would fit.
        /// </summary>
        public virtual McSendTrnsPort GetOuterSendPort(HySIdentifier csID)
        {
            McSendTrnsPort csPort = null;
            int iCount = m_csSendPortList.Count;
            for (int ii = 0; ii < iCount; ii++)
            {
                McSendPort csPortCmn = m_csSendPortList[ii];
                if (csPortCmn.Equal(csID))
                {
                    // The "as" cast yields null instead of throwing when the matched port has a
                    // different type.
                    csPort = csPortCmn as McSendTrnsPort;
                    break;
                }
            }
            return csPort;
        }

        /// <summary>
        /// Mirror of GetOuterSendPort for receive ports, with the same first-match and
        /// null-on-type-mismatch behaviour.
        /// </summary>
        public virtual McReceiveTrnsPort GetOuterReceivePort(HySIdentifier csID)
        {
            McReceiveTrnsPort csPort = null;
            int iCount = m_csReceivePortList.Count;
            for (int ii = 0; ii < iCount; ii++)
            {
                McReceivePort csPortCmn = m_csReceivePortList[ii];
                if (csPortCmn.Equal(csID))
                {
                    csPort = csPortCmn as McReceiveTrnsPort;
                    break;
                }
            }
            return csPort;
        }

        #endregion

        /// <summary>
        /// Prepares every child in the command list and then the group itself. The group's own base
        /// preparation runs only if all children succeeded.
        /// </summary>
        public override bool Prepare(ref McStructErrorInfo csErrorInfo)
        {
            bool bRet = true;
            bool bRetTmp;
            LinkedListNode<McElement> node1 = null;
            McElement cmn = null;
            int nCount = m_csElementListForCommand.Count;
            node1 = m_csElementListForCommand.First;
            // There is no early break, so every child is prepared and each can add its errors to
            // csErrorInfo even after an earlier child has failed.
            for (int ii = 0; ii < nCount; ii++)
            {
                cmn = node1.Value;
                bRetTmp = cmn.Prepare(ref csErrorInfo);
                if (!bRetTmp)
                {
                    bRet = false;
                }
                node1 = node1.Next;
            }
            // With three children where the second fails, all three are prepared, bRet ends false,
            // and base.Prepare is skipped.
            if (bRet)
            {
                bRet = base.Prepare(ref csErrorInfo);
            }
            return bRet;
        }

        /// <summary>
        /// Defers to the group controller when the calculation model is one. Otherwise it returns
        /// the normal-return constant without any check.
        /// </summary>
        public virtual long CheckCalculationOrder()
        {
            long lRet = McDefine.CALCULATION_NORMAL_RETURN;
            McGrElementCtl csGrElmCtl
                = m_csCalModel as McGrElementCtl;
            if (csGrElmCtl != null)
            {
                lRet = csGrElmCtl.CheckCalculationOrder();
            }
            return lRet;
        }

        /// <summary>
        /// Adds nothing to the base initialisation. Children are not initialised from here.
        /// </summary>
        public override bool SimInitialize()
        {
            return base.SimInitialize();
        }

        #region Property

        /// <summary>
        /// Routes a property set to the element or connection with the given ID. If the ID is this
        /// group's own, it returns true at once and applies nothing here.
        /// </summary>
        internal override bool SetProperty(HySID csElmID, McModelInfo csMdlInfo, ref McStructErrorInfo csErrorInfo)
        {
            bool bRet = true;
            // A match on the group itself ends the search without touching children or
            // connections.
            if (m_csID.Equals(csElmID))
            {
                bRet = true;
            }
            else
            {
                LinkedListNode<McElement> node1 = null;
                McCmnElement cmn = null;
                int nCount = m_csElementListForCommand.Count;
                // Children are tried in turn and the first one returning true ends the search;
                // each cast to McCmnElement throws if a child is of another type. With no
                // children, bRet keeps its initial true and connections are not searched.
                node1 = m_csElementList.First;
                for (int ii = 0; ii < nCount; ii++)
                {
                    cmn = (McCmnElement)node1.Value;
                    bRet = cmn.SetProperty(csElmID, csMdlInfo, ref csErrorInfo);
                    if (bRet)
                    {
                        break;
                    }
                    node1 = node1.Next;
                }
                // Connections are searched only when no child accepted the ID.
                if (!bRet)
                {
                    LinkedListNode<McConnection> node2 = null;
                    McConnection cmnCon = null;
                    nCount = m_csConnectionList.Count;
                    node2 = m_csConnectionList.First;
                    for (int jj = 0; jj < nCount; jj++)
                    {
                        cmnCon = node2.Value;
                        bRet = cmnCon.SetProperty(csElmID, csMdlInfo, ref csErrorInfo);
                        if (bRet)
                        {
                            break;
                        }
                        node2 = node2.Next;
                    }
                }
            }
            return bRet;
        }

        // Online program
        internal override bool SetOnlineProperty(HySID csElmID, McModelInfo csMdlInfo, ref McStructErrorInfo csErrorInfo)
        {
            // Same routing as SetProperty, but each child and connection receives
            // SetOnlineProperty. The same rules apply: an own-ID match returns true at once, the
            // first acceptor wins, and with no children connections are skipped.
            bool bRet = true;
            if (m_csID.Equals(csElmID))
            {
                bRet = true;
            }
            else
            {
                LinkedListNode<McElement> node1 = null;
                McCmnElement cmn = null;
                int nCount = m_csElementListForCommand.Count;
                node1 = m_csElementList.First;
                for (int ii = 0; ii < nCount; ii++)
                {
                    cmn = (McCmnElement)node1.Value;
                    bRet = cmn.SetOnlineProperty(csElmID, csMdlInfo, ref csErrorInfo);
                    if (bRet)
                    {
                        break;
                    }
                    node1 = node1.Next;
                }
                if (!bRet)
                {
                    LinkedListNode<McConnection> node2 = null;
                    McConnection cmnCon = null;
                    nCount = m_csConnectionList.Count;
                    node2 = m_csConnectionList.First;
                    for (int jj = 0; jj < nCount; jj++)
                    {
                        cmnCon = node2.Value;
                        bRet = cmnCon.SetOnlineProperty(csElmID, csMdlInfo, ref csErrorInfo);
                        if (bRet)
                        {
                            break;
                        }
                        node2 = node2.Next;
                    }
                }
            }
            return bRet;
        }

        #endregion

        /// <summary>
        /// Calculation is left entirely to the base element and its calculation model. The group
        /// adds no per-child loop here.
        /// </summary>
        public override long Calculate()
        {
            return base.Calculate();
        }

        public override bool IsConverged()
        {
            return base.IsConverged();
        }

        public override long DataFusion()
        {
            return base.DataFusion();
        }

        #region model settle

        /// <summary>
        /// After the base stores the model, a group controller is given references to this group's
        /// element lists, send ports and connections, and is kept in m_csGrElmCtl. A model of
        /// another type is stored by the base only.
        /// </summary>
        public override void SetCalModel(McCalModel csCalModel)
        {
            base.SetCalModel(csCalModel);
            McGrElementCtl csElemntCtl = csCalModel as McGrElementCtl;
            if (csElemntCtl != null)
            {
                // The list objects themselves are passed. ModelConstruction later clears and
                // reorders these same objects in place instead of replacing them.
                csElemntCtl.SetElementList(m_csElementList, m_csElementListForCommand);
                csElemntCtl.SetSendPortList(m_csSendPortList);
                csElemntCtl.SetConnectionList(m_csConnectionList);
                // m_csGrElmCtl is set only when the cast succeeds, so it can keep a previous
                // controller if a non-group model is set later.
                m_csGrElmCtl = csElemntCtl;
            }
        }

        /// <summary>
        /// Does not call the base method. The info goes straight to the calculation model, and with
        /// no model it is ignored.
        /// </summary>
        public override void SetCalInfo(McCalInfo csCalInfo)
        {
            if (m_csCalModel != null)
            {
                m_csCalModel.SetCalInfo(csCalInfo);
            }
        }

        #endregion

        /// <summary>
        /// Falls back to AFTER_CALC when the calculation model is not a group controller.
        /// </summary>
        public override McDefine.DataFusionTiming GetDataFusionTiming()
        {
            McDefine.DataFusionTiming eRet = McDefine.DataFusionTiming.AFTER_CALC;
            McGrElementCtl csGrElmCtl
                = m_csCalModel as McGrElementCtl;
            if (csGrElmCtl != null)
            {
                eRet = csGrElmCtl.GetDataFusionTiming();
            }
            return eRet;
        }

        #region simulator making

        /// <summary>
        /// Rebuilds the group from csStructInfo. It returns false if any step reported an error,
        /// but it keeps going after errors, so csCheckInf collects every problem in one pass.
        /// Children whose calculation model could not be created are left out of the group.
        /// </summary>
        public virtual bool ModelConstruction(
            McStructGroupElement csStructInfo,
            McModelFactorySet csModelFactorySet,
            ref McStructCheckData csCheckInf)
        {
            bool bRet = true;
            bool bRetTmp = true;

            // All collections are emptied first, so calling this again rebuilds the group rather
            // than adding to it.
            m_csElementList.Clear();
            m_csElementListForCommand.Clear();
            m_csReceivePortList.Clear();
            m_csSendPortList.Clear();
            m_csReceiveInfoList.Clear();
            m_csSendInfoList.Clear();
            m_csConnectionList.Clear();

            HySDataLinkedList csElmList = (HySDataLinkedList)csStructInfo.GetElementList();
            HySDataLinkedList csConList = (HySDataLinkedList)csStructInfo.GetConnectionList();
            McStructElement csElmStruct = null;
            McStructGroupElement csGroupStruct = null;
            HySID csID = null;
            McModelInfo csMdlInfo = null;
            McPropertyInfoRoot csMdlPrps = null;
            McPropertyInfoRoot csIniPrps = null;

            McElement csElm = null;
            McCalModel csMdl = null;
            McCalInfo csCalInfo = null;

            long lElmCount = csElmList.GetCount();
            // An empty structure is rejected at once. Nothing is built, and the port and
            // connection lists stay empty.
            if (lElmCount == 0)
            {
                string strErr = "This Project has No Element.";
                csCheckInf.AddCheckData(
                            new HySID(""), 
                            new HySObjectKind(""),
                            McDefine.MessageLevel.LV_ERROR,
                            new HySString(strErr));
                HySLog.LogOut(HySLog.ONLINE, "McGrElement", "ModelConstruction",
                    strErr);
                return false;
            }

            // Each structure entry becomes one child. The element type is chosen from the entry: a
            // group structure makes a group element, otherwise this group's model decides between
            // a convergence element and a plain calculation element.
            for (long ii = 0; ii < lElmCount; ii++)
            {
                csElmStruct = csElmList.GetData(ii) as McStructElement;
                csID = csElmStruct.GetID() as HySID;
                csMdlInfo = csElmStruct.GetModelInfo();
                // Without model information, the entry is reported and skipped, so no element is
                // created for it.
                if (csMdlInfo != null)
                {
                    csGroupStruct = csElmStruct as McStructGroupElement;
                    // A nested group structure always becomes a group element, regardless of what
                    // kind of model this group has.
                    if (csGroupStruct != null)
                    {
                        csElm = csModelFactorySet.CreateGroupElement(
                            McModelLibraryDefine.SYSTEM_MODEL_FACTORY, McModelLibraryDefine.ELEMENT_GROUP, csID);
                    }
                    else if (m_csCalModel is McConvergenceCtl)  // 収束計算モデルのチェック
                    {
                        // Children of a group run by a convergence controller become convergence
                        // elements.
                        csElm = csModelFactorySet.CreateElement(
                            McModelLibraryDefine.SYSTEM_MODEL_FACTORY, McModelLibraryDefine.ELEMENT_CONVERGENCE, csID);
                    }
                    else
                    {
                        csElm = csModelFactorySet.CreateElement(
                            McModelLibraryDefine.SYSTEM_MODEL_FACTORY, McModelLibraryDefine.ELEMENT_CALC, csID);
                    }
                    ((McCmnElement)csElm).SetElementName(csElmStruct.GetElementName());
                    // The child's calculation model comes from the library ID and model kind
                    // recorded in the structure.
                    csMdl = csModelFactorySet.CreateCalModel(csMdlInfo.GetLibraryID(), csMdlInfo.GetModelKind(), csID);
                    // If the model cannot be created, the child is not added to the lists, so
                    // connections naming it later find only one end or none.
                    if (csMdl == null)
                    {
                        string strErr = "Cannot Create Cal Model. LibID=" + csMdlInfo.GetLibraryID().ToString()
                              + " ModelKind =" + csMdlInfo.GetModelKind().ToString();
                        csCheckInf.AddCheckData(
                            csID, 
                            csMdlInfo.GetModelKind(),
                            McDefine.MessageLevel.LV_ERROR,
                            new HySString(strErr));
                        HySLog.LogOut(HySLog.ONLINE, "McGrElement", "ModelConstruction",
                            strErr);
                        bRet = false;
                    }
                    else
                    {
                        // The model is attached before the calculation info and properties,
                        // because SetCalInfo on an element forwards to its model.
                        csElm.SetCalModel(csMdl);    // Calculation module settle

                        csCalInfo = csModelFactorySet.CreateCalInfo(csMdlInfo.GetLibraryID(), csMdlInfo.GetModelKind(), csID);
                        csElm.SetCalInfo(csCalInfo);

                        //// Model Import
                        csMdlPrps = csMdlInfo.GetPropertyInfo();
                        if (csMdl != null)
                        {
                            try
                            {
                                // Given properties are applied and a false result is reported as
                                // an error. When none are given, defaults are made below and their
                                // SetProperty result is not checked.
                                if (csMdlPrps != null)
                                {
                                    bRetTmp = csMdl.SetProperty(csMdlPrps);
                                    if (!bRetTmp)
                                    {
                                        bRet = false;
                                        string strErr = "Model Property Set Error, or Not Send Pattern Set.";
                                        csCheckInf.AddCheckErrorData(
                                            csID,
                                            csMdlInfo.GetModelKind(),
                                            strErr);
                                    }
                                }
                                else   // set default value 
                                {
                                    // The default properties are also written back into csMdlInfo,
                                    // so the caller's structure afterwards carries them.
                                    csMdlPrps = csModelFactorySet.CreateModelPropertyInfo(
                                            csMdlInfo.GetLibraryID(), csMdlInfo.GetModelKind());
                                    if (csMdlPrps != null)
                                    {
                                        csMdlInfo.SetPropertyInfo(csMdlPrps);
                                        csMdl.SetProperty(csMdlPrps);
                                    }
                                }
                            }
                            catch
                            {
                                // Any exception from setting properties is reported with the
                                // child's ID, and construction carries on with this child.
                                bRet = false;
                                string strErr = "Detect exception error in Model SetProperty().";
                                csCheckInf.AddCheckErrorData(
                                    csID,
                                    csMdlInfo.GetModelKind(),
                                    strErr);
                                HySLog.LogOut(HySLog.ONLINE, "McGrElement", "ModelConstruction",
                                                        strErr);
                            }
                        }

                        //// Model initialize
                        csIniPrps = csMdlInfo.GetInitialInfo();
                        // Missing initial data is replaced by factory defaults, but unlike
                        // properties these are not stored back into csMdlInfo.
                        if (csIniPrps == null)
                        {
                            csIniPrps = csModelFactorySet.CreateModelInitialInfo(
                                    csMdlInfo.GetLibraryID(), csMdlInfo.GetModelKind());
                        }
                        try
                        {
                            // Initial data goes through the element, not straight to the model.
                            csElm.PresetInitializeData(csIniPrps);
                        }
                        catch
                        {
                            // This error is recorded under the group's own ID, not the child's.
                            string strErr = "Detect exception error in Model PresetInitializeData().";
                            csCheckInf.AddCheckErrorData(
                                this.GetID(),
                                csMdlInfo.GetModelKind(),
                                strErr);
                            HySLog.LogOut(HySLog.ONLINE, "McGrElement", "ModelConstruction",
                                                         strErr);
                            bRet = false;
                        }
                        //// list new element by order
                        AddElement(csElm);
                        //// Call the method 
                        if (csGroupStruct != null)
                        {
                            // A nested group builds its own children recursively. Its failure
                            // makes bRet false; an earlier error from this pass is kept.
                            bRet = ((McGrElement)csElm).ModelConstruction(
                                csGroupStruct,
                                csModelFactorySet,
                                ref csCheckInf) && bRet;
                        }
                        else if (csMdl is McGrElementCtl)
                        {
                            // A group controller model on a non-group structure entry is reported
                            // as an error. The element has already been added to the group by this
                            // point.
                            bRet = false;
                            string strErr = "McGroupCtlModel is in McElement.";
                            csCheckInf.AddCheckData(
                                csID,
                                new HySObjectKind("*****"),
                                McDefine.MessageLevel.LV_ERROR,
                                new HySString(strErr));
                            HySLog.LogOut(HySLog.ONLINE, "McGrElement", "ModelConstruction", strErr);
                        }
                    }
                }
                else
                {
                    // csID can be null here if the entry's ID is not a HySID, and ToString would
                    // then throw.
                    string strErr = "Not have ModelInfo data  ID=" + csID.ToString();
                    csCheckInf.AddCheckData(csID, new HySObjectKind("*****"),
                        McDefine.MessageLevel.LV_ERROR, new HySString(strErr));
                    HySLog.LogOut(HySLog.ONLINE, "McGrElement", "ModelConstruction", strErr);
                    bRet = false;
                }
            }

            //////  for Group Model

            csMdlInfo = csStructInfo.GetModelInfo();
            // The group's own model settings are applied after its children exist. Only settings
            // that are present are used; no defaults are created for the group itself.
            if (csMdlInfo != null)
            {
                try
                {
                    csMdlPrps = csMdlInfo.GetPropertyInfo();
                    if (csMdlPrps != null)
                    {
                        // m_csCalModel must already be set. If it is null, the exception is caught
                        // below and reported as a property error.
                        m_csCalModel.SetProperty(csMdlPrps);
                    }
                    csIniPrps = csMdlInfo.GetInitialInfo();
                    if (csIniPrps != null)
                    {
                        // Initial data for the group is preset on this element itself.
                        PresetInitializeData(csIniPrps);
                    }
                }
                catch
                {
                    bRet = false;
                    string strErr = "Detect exception error in Model SetProperty().";
                    csCheckInf.AddCheckErrorData(
                        this.GetID(),
                        csMdlInfo.GetModelKind(),
                        strErr);
                    HySLog.LogOut(HySLog.ONLINE, "McGrElement", "ModelConstruction",
                                            strErr);
                }

            }


            //////  Calculation order by Output elements

            LinkedListNode<McElement> node1 = null;
            LinkedListNode<McElement> node2 = null;
            LinkedListNode<McElement> node3 = null;
            LinkedListNode<McElement> node4 = null;
            McElement cmn = null;
            McElement cmnFC = null;
            // The next stage moves children whose model implements McOutModelCtlIF to the end of
            // both lists while keeping all other children in their order.
            int iElmCount = m_csElementList.Count;
            if (iElmCount > 0)
            {
                // Both lists were filled by AddElement in the same order, so node1 and node2 move
                // in step.
                node1 = m_csElementList.First;
                node2 = m_csElementListForCommand.First;
                // The next node is saved before any move, because a node moved to the end no
                // longer points at the original successor.
                node3 = node1.Next;
                node4 = node2.Next;
            }
            for (int ii = 0; ii < iElmCount; ii++)
            {
                cmn = node1.Value;
                cmnFC = node2.Value;
                // Example: A, O1, B, O2, where the O entries are output models. Moving O1 gives A,
                // B, O2, O1, then moving O2 gives A, B, O1, O2, so output elements keep their own
                // relative order. The loop runs the original count, so moved nodes are not visited
                // twice.
                if (cmn.GetCalModel() is McOutModelCtlIF)
                {
                    m_csElementList.Remove(node1);
                    m_csElementList.AddLast(node1);
                }
                if (cmnFC.GetCalModel() is McOutModelCtlIF)
                {
                    m_csElementListForCommand.Remove(node2);
                    m_csElementListForCommand.AddLast(node2);
                }
                // The saved successors become current. Once the end is reached the lookahead
                // stops, and the loop count ends the walk.
                node1 = node3;
                node2 = node4;
                if (node1 != null && node2 != null)
                {
                    node3 = node1.Next;
                    node4 = node2.Next;
                }
            }

            //// Connection

            McStructConnection csCon = null;
            HySID csConID = null;
            HySID csElID = null;
            McTranInfo csTran = null;
            McModelInfo csTrModel = null;
            McPropertyInfoRoot csTrPrps = null;


            // These identifiers are filled through ref parameters for each connection and reused
            // from one iteration to the next.
            HySIdentifier csUpElm = new HySID("");
            HySIdentifier csDwElm = new HySID("");
            HySIdentifier csUpPort = new HySID("");
            HySIdentifier csDwPort = new HySID("");

            McCmnElement csUpElmCmn = null;
            McCmnElement csDwElmCmn = null;
            McConnection csTrCon = null;

            long lUpIdx = -1;
            long lDwIdx = -1;

            // Each structure connection is resolved against this group's children. A missing end
            // is taken as a link through this group's own port.
            long lConCount = csConList.GetCount();
            for (long ii = 0; ii < lConCount; ii++)
            {
                csCon = csConList.GetData(ii) as McStructConnection;
                csConID = csCon.GetID() as HySID;
                csCon.GetConnectionElement(ref csUpElm, ref csDwElm);
                // The index results are not used; only the element found matters.
                csUpElmCmn = GetElement(csUpElm, ref lUpIdx) as McCmnElement;
                csDwElmCmn = GetElement(csDwElm, ref lDwIdx) as McCmnElement;
                csCon.GetConnectionPort(ref csUpPort, ref csDwPort);
                csTrCon = null;
                // With both ends inside the group, an ordinary connection joins the two children.
                // If neither end is found, csTrCon stays null and the connection is skipped
                // without an error.
                if (csUpElmCmn != null && csDwElmCmn != null)
                {
                    csTrCon = McConnection.CreateConnection(
                        csUpPort, csUpElmCmn, csDwPort, csDwElmCmn);
                    csTrCon.SetID(csConID);
                }
                else if (csUpElmCmn == null && csDwElmCmn != null)   // created upper element port
                {
                    // With only the downstream child present, the upstream side is this group,
                    // giving an incoming link from outside.
                    csTrCon = McConnection.CreateExternalINConnection(
                        csUpPort, this, csDwPort, csDwElmCmn);
                    csTrCon.SetID(csConID);
                }
                else if (csUpElmCmn != null && csDwElmCmn == null)   // created lower element port
                {
                    // With only the upstream child present, the downstream side is this group,
                    // giving an outgoing link to outside.
                    csTrCon = McConnection.CreateExternalOUTConnection(
                        csUpPort, csUpElmCmn, csDwPort, this);
                    csTrCon.SetID(csConID);
                }
                // Transfer data is attached only to connections that were created.
                if (csTrCon != null)
                {
                    //// trans model settle
                    csTrModel = csCon.GetTranInfo();

                    // A connection without transfer info is reported and never added to the
                    // connection list.
                    if (csTrModel != null)
                    {
                        csTrPrps = csTrModel.GetPropertyInfo();
                        // Missing transfer properties are replaced by factory defaults before the
                        // transfer data is created.
                        if (csTrPrps == null)
                        {
                            csTrPrps = csModelFactorySet.CreateTranInfoPropertyInfo(
                                    csTrModel.GetLibraryID(), csTrModel.GetModelKind());
                        }

                        if (csTrPrps != null)
                        {
                            // The transfer data is created with its properties and the connection
                            // ID. It is attached to the connection only if creation succeeds.
                            csTran = csModelFactorySet.CreateTransData(
                                    csTrModel.GetLibraryID(), csTrModel.GetModelKind(), csTrPrps, csConID);
                            if (csTran != null)
                            {
                                csTrCon.SetTranInfo(csTran);
                                csTrCon.SetTranInfoKind(csTran);

                                // tran property
                                csTran.SetProperty(csTrPrps);
                                // The common part of the transfer data is told its connection,
                                // both elements and both ports.
                                McTranCommonCellDataIF csCmAct = csTran.GetCommonInf();
                                csCmAct.SetConnectionID(csConID);
                                csCmAct.SetConnectionName(csCon.GetConnectionName());
                                // For external connections one of csUpElmCmn or csDwElmCmn is
                                // null, so the matching element here is null, not this group.
                                csCmAct.SetUpperElement(csUpElmCmn);
                                csCmAct.SetUpperPort(csTrCon.GetSendPort());
                                csCmAct.SetLowerElement(csDwElmCmn);
                                csCmAct.SetLowerPort(csTrCon.GetReceivePort());
                            }
                            else
                            {
                                string strErr = "Cannot Create TranInfo. " 
                                                + " LibID=" + csTrModel.GetLibraryID().ToString()
                                                + " TranInfoKind=" + csTrModel.GetModelKind().ToString();
                                csCheckInf.AddCheckData(
                                    csConID, 
                                    csTrModel.GetModelKind(),
                                    McDefine.MessageLevel.LV_ERROR,
                                    new HySString(strErr));
                                HySLog.LogOut(HySLog.ONLINE, "McGrElement", "ModelConstruction",
                                    strErr);
                                bRet = false;
                            }
                        }
                        else
                        {
                            string strErr = "Not have TranInfoProperty. " 
                                             + " LibID=" + csTrModel.GetLibraryID().ToString()
                                             + " TranInfoKind=" + csTrModel.GetModelKind().ToString();
                            csCheckInf.AddCheckData( 
                                csConID,
                                csTrModel.GetModelKind(),
                                McDefine.MessageLevel.LV_ERROR,
                                new HySString(strErr));
                            HySLog.LogOut(HySLog.ONLINE, "McGrElement", "ModelConstruction",
                                strErr);
                            bRet = false;
                        }

                        // The connection is added even when its transfer data or properties could
                        // not be created, so the list can hold connections without transfer info.
                        AddConnection(csTrCon);
                    }
                    else
                    {
                        // This branch reads the ID through GetString, unlike the others, which use
                        // ToString on the ID directly.
                        string strErr = "Not have TranInfo data.  ID=" + csConID.GetString().ToString();
                        csCheckInf.AddCheckData(
                            csConID, 
                            new HySObjectKind("*****"),
                            McDefine.MessageLevel.LV_ERROR,
                            new HySString(strErr));
                        HySLog.LogOut(HySLog.ONLINE, "McGrElement", strErr);
                        bRet = false;
                    }
                }
            }

            // True only if no step above set an error. Warnings added to csCheckInf do not change
            // it.
            return bRet;
        }

        /// <summary>
        /// Acts only when the calculation model is a group controller; otherwise it does nothing.
        /// </summary>
        public virtual void MakeContinuity()
        {
            if (m_csCalModel is McGrElementCtl)
            {
                ((McGrElementCtl)m_csCalModel).MakeContinuity();
            }

        }

        /// <summary>
        /// Casts directly. A null model is skipped, but a non-null model that is not a group
        /// controller throws InvalidCastException. PauseCalculation and RestartCalculation below
        /// follow the same rule.
        /// </summary>
        public virtual void StopCalculation()
        {
            if (m_csCalModel != null)
            {
                ((McGrElementCtl)m_csCalModel).StopCalculation();
            }
        }

        public virtual void PauseCalculation()
        {
            if (m_csCalModel != null)
            {
                ((McGrElementCtl)m_csCalModel).PauseCalculation();
            }
        }

        public virtual void RestartCalculation()
        {
            if (m_csCalModel != null)
            {
                ((McGrElementCtl)m_csCalModel).RestartCalculation();
            }
        }

        #endregion

        #region  Structure Read Write Propertys

        /// <summary>
        /// Moves this group's children, connections, ID, model and port lists into a new
        /// McGrElement and nulls them here. Afterwards this instance cannot be used: its methods
        /// touching these fields would throw.
        /// </summary>
        internal virtual McGrElement CreateExchangeGrElement()
        {
            McGrElement csExchangeGrElm = new McGrElement();
            csExchangeGrElm.m_csElementList = m_csElementList;
            csExchangeGrElm.m_csConnectionList = m_csConnectionList;

            csExchangeGrElm.m_csID = m_csID;
            csExchangeGrElm.m_csCalModel = m_csCalModel;
            csExchangeGrElm.m_csReceivePortList = m_csReceivePortList;
            csExchangeGrElm.m_csSendPortList = m_csSendPortList;
            csExchangeGrElm.m_csReceiveInfoList = m_csReceiveInfoList;
            csExchangeGrElm.m_csSendInfoList = m_csSendInfoList;

            // Only references are moved. The new instance keeps its own empty command list, and
            // m_csGrElmCtl is not carried over.
            m_csElementList = null;
            m_csConnectionList = null;

            m_csID = null;
            m_csCalModel = null;
            m_csReceivePortList = null;
            m_csSendPortList = null;
            m_csReceiveInfoList = null;
            m_csSendInfoList = null;

            return csExchangeGrElm;
        }

        #endregion

        /// <summary>
        /// Resets transfer info on every child before the group's own, so nested groups reset from
        /// the inside out.
        /// </summary>
        public override void ResetTranInfo()
        {
            LinkedListNode<McElement> node1 = null;
            McElement cmn = null;
            int nCount = m_csElementList.Count;
            node1 = m_csElementList.First;
            for (int ii = 0; ii < nCount; ii++)
            {
                cmn = node1.Value;
                cmn.ResetTranInfo();
                node1 = node1.Next;
            }

            base.ResetTranInfo();
        }

        #region Offline function

        /// <summary>
        /// A group supplies its own output data type in place of the base one.
        /// </summary>
        public override McCmnElementOutData CreateOutData()
        {
            return new McGrElementOutData();
        }

        /// <summary>
        /// The group's own state is always memorised at MEMORIZE_ALWAYS, whatever level is passed.
        /// Children receive the level that was passed in.
        /// </summary>
        public override void Memorize(McDefine.ElementMemoryLevel bMemLvl)
        {
            // Fixing the level here means a group's state is never left out by the level check,
            // even when its children may be.
            base.Memorize(McDefine.ElementMemoryLevel.MEMORIZE_ALWAYS);

            LinkedListNode<McElement> node1 = null;
            McElement cmn = null;
            int nCount = m_csElementList.Count;
            node1 = m_csElementList.First;
            for (int ii = 0; ii < nCount; ii++)
            {
                cmn = node1.Value;
                cmn.Memorize(bMemLvl);
                node1 = node1.Next;
            }

        }

        /// <summary>
        /// Mirror of Memorize: the group is restored at MEMORIZE_ALWAYS, and each child is restored
        /// at the level that was passed in.
        /// </summary>
        public override void Remember(McDefine.ElementMemoryLevel bMemLvl)
        {
            base.Remember(McDefine.ElementMemoryLevel.MEMORIZE_ALWAYS);

            LinkedListNode<McElement> node1 = null;
            McElement cmn = null;
            int nCount = m_csElementList.Count;
            node1 = m_csElementList.First;
            for (int ii = 0; ii < nCount; ii++)
            {
                cmn = node1.Value;
                cmn.Remember(bMemLvl);
                node1 = node1.Next;
            }
        }

        #endregion
    }

}
