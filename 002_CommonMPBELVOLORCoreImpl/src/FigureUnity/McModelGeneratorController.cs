/*
 * Sets up and runs automatic model generation. SetModelFactory reads a factory object and caches
 * three things from it: network generators, parameter generators together with the model infos
 * they were built from, and generator screens gathered from the property-screen factories.
 * CreateSimulationInfo then takes the generation info carried by an event and builds a network
 * generator for it. It writes the structure file, then the property and initial-value files
 * element by element, and finally the project file. Progress is reported through PutAckEvent, and
 * the final outcome is stored as sub data on the incoming event. SetModelFactory and
 * SetBusiProcedure must both run before CreateSimulationInfo, and BreakCreation may raise the
 * shared break flag while generation is running.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.Interface.HSController;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.BELVOLOR.CoreImpl.BusiProc;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Data.StructInfo;
using CommonMP.BELVOLOR.CoreImpl.Model;
using CommonMP.BELVOLOR.CoreImpl.Controller;
using CommonMP.BELVOLOR.CoreImpl.Tool.Msg;

namespace CommonMP.BELVOLOR.CoreImpl.FigureUnity {
    public class McModelGeneratorController :
        BELVOLOR.Interface.Model.McModelGenerateControllerIF {
        #region member
        /// <summary>
        /// Factory passed to SetModelFactory; the property-screen factory set is also taken from
        /// it.
        /// </summary>
        protected McFigureUnityFactory m_csModelFactory;
        /// <summary>
        /// Factory set that creates network and parameter generators, both at setup and during
        /// CreateSimulationInfo, so it must be set first.
        /// </summary>
        protected McModelFactorySet m_csMdlFactorySet;
        /// <summary>
        /// Network generators created once per model info in SetModelFactory; an entry is added
        /// only when the factory returns non-null.
        /// </summary>
        protected List<BELVOLOR.Interface.Model.McModelNetworkGenerator> m_csMcModelNetworkGeneratorList = new List<BELVOLOR.Interface.Model.McModelNetworkGenerator>();
        protected McPropertyScreenFactorySet m_csPrptyScreenFactorySet;
        /// <summary>
        /// Model infos for which a parameter generator could be created, added in step with
        /// m_csMdlParaGeneratorList so both lists keep the same order.
        /// </summary>
        protected HySDataLinkedList m_csAbleParamGenerationModelList = new HySDataLinkedList();
        protected List<BELVOLOR.Interface.Model.McModelParameterGenerator> m_csMdlParaGeneratorList = new List<BELVOLOR.Interface.Model.McModelParameterGenerator>();
        /// <summary>
        /// Generator screens collected from every property-screen factory that supplies some; this
        /// is the only list cleared on each SetModelFactory call.
        /// </summary>
        protected HySDataLinkedList m_csModelGeneratorScreenList = new HySDataLinkedList();
        /// <summary>
        /// Holds the list returned by the factory set itself and stays null until SetModelFactory
        /// runs; GetModelNetworkGeneratorList returns this same reference.
        /// </summary>
        protected HySDataLinkedList m_csMcModelNetworkGeneratorInfoLIst;
        protected McBusiProcedure m_csBusiProc;
        /// <summary>
        /// Break request flag: cleared at the start of CreateSimulationInfo, raised by
        /// BreakCreation, and checked between the generation stages and before each element.
        /// </summary>
        protected bool m_bBreakFlg;
        /// <summary>
        /// Generator for the generation currently running; BreakCreation forwards its break request
        /// here when this is non-null.
        /// </summary>
        private BELVOLOR.Interface.Model.McModelNetworkGenerator m_csModelNetworkGenerator;
        #endregion

        #region FactoryManeger
        /// <summary>
        /// Must run before CreateSimulationInfo. Of the three collections filled here, only the
        /// screen list is cleared first, so calling this again adds more entries to the two
        /// generator lists.
        /// </summary>
        public virtual void SetModelFactory(McFigureUnityFactory csFactory) {
            long i, cnt;
            m_csModelFactory = csFactory;

            //=== モデル生成クラス取得
            m_csMdlFactorySet = csFactory.GetModelFactorySet();
            McModelInfo csModelInfo = null;

            HySID csLibraryID = null;
            HySObjectKind csModelKind = null;
            BELVOLOR.Interface.Model.McModelNetworkGenerator csMdlNtwGene = null;
            // Each entry is read as a McModelInfo, and its library ID and model kind select which
            // generator to create.
            m_csMcModelNetworkGeneratorInfoLIst = m_csMdlFactorySet.GetModelNetworkGeneratorList();
            cnt = m_csMcModelNetworkGeneratorInfoLIst.GetCount();
            m_csMcModelNetworkGeneratorInfoLIst.SetCursorFirst();
            for (i=0; i < cnt; i++) {
                csModelInfo = m_csMcModelNetworkGeneratorInfoLIst.GetCursorData() as McModelInfo;
                csLibraryID = csModelInfo.GetLibraryID();
                csModelKind = csModelInfo.GetModelKind();
                csMdlNtwGene = m_csMdlFactorySet.CreateModelNetworkGenerator(
                    csLibraryID, csModelKind, new HySID(i.ToString()));
                if (csMdlNtwGene != null) {
                    m_csMcModelNetworkGeneratorList.Add(csMdlNtwGene);
                }
                m_csMcModelNetworkGeneratorInfoLIst.MoveCursorNext();
            }

            // Same walk as above, this time over the calculation-model infos, to build parameter
            // generators.
            HySDataLinkedList genModelInfoList = m_csMdlFactorySet.GetCalModelInfoList();
            BELVOLOR.Interface.Model.McModelParameterGenerator csMdlParaGene = null;
            cnt = genModelInfoList.GetCount();
            genModelInfoList.SetCursorFirst();
            for (i=0; i < cnt; i++) {
                csModelInfo = genModelInfoList.GetCursorData() as McModelInfo;
                csLibraryID = csModelInfo.GetLibraryID();
                csModelKind = csModelInfo.GetModelKind();
                csMdlParaGene = m_csMdlFactorySet.CreateModelParameterGenerator(
                    csLibraryID, csModelKind, new HySID(i.ToString()));
                if (csMdlParaGene != null) {
                    m_csMdlParaGeneratorList.Add(csMdlParaGene);
                    // The info is recorded only when its generator exists, so
                    // GetModelDataGenerationList lists only the models that can produce
                    // parameters.
                    m_csAbleParamGenerationModelList.AddLast(csModelInfo);
                }
                genModelInfoList.MoveCursorNext();
            }


            //=== モデル自動生成補助画面生成
            m_csModelGeneratorScreenList.Clear();
            HySDataLinkedList genScreenList = null;
            m_csPrptyScreenFactorySet = csFactory.GetPropertyScreenFactorySet();
            LinkedList<HySFactory> FactoryList = m_csPrptyScreenFactorySet.GetScreenFactoryList();
            BELVOLOR.Interface.Viewer.McPropertyScreenFactoryBase csFactoryBase;
            // FactoryList is a .NET LinkedList, so it is walked node by node, with Count bounding
            // the loop.
            LinkedListNode<HySFactory> FactoryNode = FactoryList.First;
            for (i = 0; i < FactoryList.Count; i++) {
                // Factories that are not McPropertyScreenFactoryBase, and those that return a null
                // screen list, add nothing.
                csFactoryBase = FactoryNode.Value as BELVOLOR.Interface.Viewer.McPropertyScreenFactoryBase;
                if (csFactoryBase != null) {
                    genScreenList =
                        csFactoryBase.GetModelGeneratorScreenList();
                    if (genScreenList != null) {
                        cnt = genScreenList.GetCount();
                        genScreenList.SetCursorFirst();
                        for (long j = 0; j < cnt; j++) {
                            m_csModelGeneratorScreenList.AddLast(
                                genScreenList.GetCursorData());
                            genScreenList.MoveCursorNext();
                        }
                    }
                }
                FactoryNode = FactoryNode.Next;
            }


        }//end of SetModelFactory()

        public virtual HySDataLinkedList GetModelNetworkGeneratorList() {
            // Returns the model-info list, not the generator objects built from it; null before
            // SetModelFactory.
            return (m_csMcModelNetworkGeneratorInfoLIst);
        }

        #endregion

        #region Setter/Getter

        public virtual HySDataLinkedList GetModelDataGenerationList() { return m_csAbleParamGenerationModelList; }

        //-------------------------------------------------------------
        //  #機能  :モデルジェネレータプロパティ画面リストを取得する
        //  #詳細  :
        //  #引数  :
        //  #戻値  :HySDataLinkedList モデルジェネレータプロパティ画面リスト
        //  #補足  :
        //-------------------------------------------------------------
        public virtual HySDataLinkedList  GetModelGeneratorScreenList() { return m_csModelGeneratorScreenList; }

        #endregion

        /// <summary>
        /// Returns true only when the structure, property, initial and project files were all
        /// produced. Every failure path stores a false ack as sub data on csEvent; when several
        /// failures happen, the one stored last is what the caller sees.
        /// </summary>
        public virtual bool CreateSimulationInfo(ref HySSysEvent csEvent) {
            //===========
            // declare
            //=========
            bool bRtn = true;
            bool bFlg = true;
            // Clears any earlier break request, so a break only counts if it arrives after this
            // call starts.
            m_bBreakFlg = false;

            //model XML file
            HySString csProjectFullPath;
            HySString csProjectFolderPath;
            HySString csPrptyFileName;
            HySString csInitFileName;
            HySString csProjFileName;

            // The event must be an HySEventObject whose data is McModelDataGenerationInfo; if it
            // is not, the null check below ends the method.
            McModelDataGenerationInfo csGenInf =
                ((HySEventObject)csEvent).GetData() as McModelDataGenerationInfo;
            BELVOLOR.Interface.Data.McModelDataGenerationInfoIF csGeneInfoIF = csGenInf;

            if (csGenInf == null) {
                HySLog.LogOut(HySLog.TRIAL_RUN,
                    "McModelGeneratorController", "CreateSimulationInfo",
                    "Cannot Get McModelDataGenerationInfo");

                var tmpMcMdlDtGenAckInf =
                    new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(false,
                    new HySString("モデルジェネレーション情報が取得できません。"),
                    BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInf);

                return false;
            }

            // A fresh generator is created for this request using an empty ID, separate from the
            // generators cached in SetModelFactory.
            m_csModelNetworkGenerator =
                m_csMdlFactorySet.CreateModelNetworkGenerator(
                csGenInf.GetLibraryID(), csGenInf.GetGeneratorKind(), new HySID(""));

            if (m_csModelNetworkGenerator == null) {
                HySLog.LogOut(HySLog.TRIAL_RUN,
                    "McModelGeneratorController", "CreateSimulationInfo",
                    " Cannot Create McModelNetworkGenerator. (LibID="
                    + csGenInf.GetLibraryID()  + ", GeneKind="
                    + csGenInf.GetGeneratorKind() + ")");

                var tmpMcMdlDtGenAckInf =
                    new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(false,
                    new HySString("モデル生成クラスが見つかりません。"),
                    BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInf);

                return false;
            }

            if (m_bBreakFlg) {
                var tmpMcMdlDtGenAckInf =
                    new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(false,
                    new HySString("モデル生成処理を中断しました"),
                    BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInf);
                return false;
            }

            //===== モデルデータ作成前チェック
            m_csModelNetworkGenerator.ResetBreakCreation();
            bFlg = m_csModelNetworkGenerator.CheckBefoModelGeneration(ref csGeneInfoIF);

            // A failed pre-check is reported as an interruption if the break flag is set, and as
            // an input error otherwise.
            if (bFlg == false) {
                if (m_bBreakFlg) {
                    var tmpMcMdlDtGenAckInf =
                        new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(false,
                        new HySString("モデル生成処理を中断しました"),
                        BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                    ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInf);
                } else {
                    var tmpMcMdlDtGenAckInf =
                        new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(false,
                        new HySString("入力情報に誤りがあります。"),
                        BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                    ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInf);
                }
                return false;
            }

            var tmpMcMdlDtGenAckInfo =
                new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(true,
                new HySString("モデル生成開始しました"),
                BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_PROGRESS);
            // Progress is posted as a separate event through m_csBusiProc, which needs
            // SetBusiProcedure to have been called.
            PutAckEvent(tmpMcMdlDtGenAckInfo);

            //===== モデルデータファイル名作成
            var csProjectName = csGenInf.GetProjectName();
            csProjectFolderPath = new HySString("");
            csProjectFullPath = new HySString("");
            csPrptyFileName = new HySString("");
            csInitFileName = new HySString("");
            csProjFileName = new HySString("");
            McStructInfo csStructInfo = new McStructInfo();
            // MakeCSFName fills in the folder, the structure-file full path and the three file
            // names from the project name; all later files are placed under csProjectFolderPath.
            csStructInfo.MakeCSFName(csProjectName,
                ref csProjectFolderPath, ref csProjectFullPath,
                ref csPrptyFileName, ref csInitFileName, ref csProjFileName);
            csStructInfo.SetPropertyXmlFileName(csPrptyFileName);
            csStructInfo.SetInitialXmlFileName(csInitFileName);

            //===== モデルファイル(CSF)作成
            try {
                var csProjXMLDoc =
                    new HySXmlWriter(csProjectFullPath);
                // Sets the property output mode to write structure info separately before any
                // structure elements are written.
                BELVOLOR.Interface.Data.McPropertyInfoBase.SetXmlOutFlg(
                    BELVOLOR.Interface.McDefine.BELVOLOR_MODEL_STRUCTINFO_WRITE_SEPARATE);

                var csStrucInfoElement = csStructInfo.WriteStructureHeader(ref csProjXMLDoc);
                // The generator adds the network to the structure element and the XML writer; the
                // document is saved only when it returns true.
                bFlg = m_csModelNetworkGenerator.CreateModelNetworkData(ref csGeneInfoIF,
                    ref csStrucInfoElement, ref csProjXMLDoc);

                if (bFlg == false) {
                    if (m_bBreakFlg) {
                        var tmpMcMdlDtGenAckInfo2 =
                            new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(false,
                            new HySString("モデル生成処理を中断しました"),
                            BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                        ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInfo2);
                    } else {
                        string tmpStr = McMessage.GetString("Z_MC_CREATESIMULATIONINFO_FAIL");
                        var tmpMcMdlDtGenAckInfo2 =
                            new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(false,
                            new HySString(tmpStr),
                            BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                        ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInfo2);
                    }
                    // A failure here does not end the method: property and initial files are still
                    // attempted, and bRtn stays false.
                    bRtn = false;
                } else {
                    csProjXMLDoc.Save();
                }
            } catch (Exception e) {
                HySLog.LogOut(HySLog.ONLINE,
                    "McModelGeneratorController::CreateSimulationInfo",
                    "Exception Catch ::(" + m_csModelNetworkGenerator.ToString() + ")" + e.Message);

                var tmpMcMdlDtGenAckInfo2 =
                    new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(false,
                    new HySString("異常終了：In　" + m_csModelNetworkGenerator.ToString()),
                    BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInfo2);
                bRtn = false;
            }

            // This progress ack is sent even when the structure stage failed.
            var tmpMcMdlDtGenAckInfo3 =
                new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(true,
                new HySString("プロパティ情報／初期化情報作成開始しました"),
                BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_PROGRESS);
            PutAckEvent(tmpMcMdlDtGenAckInfo3);

            //===== 物理量ファイル(XML)作成
            try {
                var csPrptyXMLDoc = new HySXmlWriter(csProjectFolderPath
                    + new HySString("\\") + csPrptyFileName);

                var csPrptyParamElement = csStructInfo.WritePropertyHeader(ref csPrptyXMLDoc);

                // An optional system-property element; a null return just means nothing is
                // appended.
                var csSystemPrptyElement =
                    m_csModelNetworkGenerator.CreateSystemPorperty(ref csGeneInfoIF,
                    ref csPrptyParamElement, ref csPrptyXMLDoc);

                if (csSystemPrptyElement != null) {
                    //===== システム物理量% 情報を追加
                    csPrptyParamElement.AppendChild(csSystemPrptyElement);
                }

                // Components from every element are gathered into these two containers, and they
                // are attached to their documents only after all elements succeed.
                var csComponentsElement =
                    csPrptyXMLDoc.CreateElement(BELVOLOR.Interface.McDefine.xml_COMPONENT);

                //===== 初期化ファイル作成
                var csInitXMLDoc = new HySXmlWriter(
                    csProjectFolderPath + new HySString("\\") + csInitFileName);
                csStructInfo.WriteInitialHeader(ref csInitXMLDoc);
                var csComponentsElementInit =
                    csInitXMLDoc.CreateElement(BELVOLOR.Interface.McDefine.xml_COMPONENT);

                //---- for Element Process
                BELVOLOR.Interface.Model.McModelNetworkGeneratorBase.McElementTagInf csGenTag = null;
                HySID csLibID = null;
                HySObjectKind csMdlKind = null;
                BELVOLOR.Interface.Model.McModelParameterGenerator csGenModel = null;

                // Walks the elements recorded by the network generator. Entries that are not
                // McElementTagInf are skipped, but the cursor still advances.
                HySDataLinkedList csEleList = m_csModelNetworkGenerator.GetElementList();
                long cnt = csEleList.GetCount();
                csEleList.SetCursorFirst();

                for (long i = 0; i < cnt; i++) {
                    // The break flag is checked before each element, so an element already in
                    // progress runs to completion.
                    if (m_bBreakFlg) {
                        var tmpMcMdlDtGenAckInfo4 =
                            new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(false,
                            new HySString("モデル生成処理を中断しました"),
                            BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                        ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInfo4);
                        bRtn = false;
                        break;
                    }

                    csGenTag =
                        csEleList.GetCursorData()
                        as BELVOLOR.Interface.Model.McModelNetworkGeneratorBase.McElementTagInf;

                    if (csGenTag != null) {
                        var id = csGenTag.GetElmenetID();
                        csLibID = csGenTag.GetLibID();
                        csMdlKind = csGenTag.GetMdlKind();

                        //=== 3DExternal プロパティモデルジェネレータ取得
                        csGenModel =
                            m_csModelNetworkGenerator.CreateExternalModelParameterGenerator(
                               csLibID, csMdlKind, id);

                        //=== 汎用プロパティモデルジェネレータ取得
                        if (csGenModel == null) {
                            csGenModel =
                                m_csMdlFactorySet.CreateModelParameterGenerator(csLibID, csMdlKind, id);
                        }

                        // An element with no generator from either source is skipped silently.
                        if (csGenModel != null) {
                            try {
                                bFlg =
                                    csGenModel.CreateModelPropertyData(ref csGeneInfoIF,
                                    ref csComponentsElement, ref csPrptyXMLDoc);
                                // For each element, property data must succeed before initial data
                                // is attempted. Any failure or exception stops the whole loop, and
                                // no file from this stage is saved.
                                if (bFlg == false) {
                                    bRtn = false;
                                    var tmpMcMdlDtGenAckInfo5 =
                                        new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(false,
                                        new HySString("プロパティ情報の生成に失敗しました　In " + csGenModel.ToString()),
                                        BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                                    ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInfo5);
                                    break;
                                }
                                bFlg =
                                    csGenModel.CreateInitialData(ref csGeneInfoIF,
                                    ref csComponentsElementInit, ref csInitXMLDoc);
                                if (bFlg == false) {
                                    bRtn = false;
                                    var tmpMcMdlDtGenAckInfo5 =
                                        new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(false,
                                        new HySString("初期化情報の生成に失敗しました　In　" + csGenModel.ToString()),
                                        BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                                    ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInfo5);
                                    break;
                                }
                            } catch (Exception e) {
                                HySLog.LogOut(HySLog.ONLINE,
                                "McModelGeneratorController::CreateSimulationInfo",
                                "Exception Catch ::(" + csGenModel.ToString() + ")" + e.Message);

                                var tmpMcMdlDtGenAckInfo5 =
                                    new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(false,
                                    new HySString("異常終了：In　" + csGenModel.ToString()),
                                    BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                                ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInfo5);

                                bRtn = false;
                                break;
                            }
                        }
                    }
                    csEleList.MoveCursorNext();
                }//end of for

                // Both files are saved together only when every element succeeded. Example: with
                // three elements where the second one's CreateInitialData returns false, the loop
                // breaks, nothing is saved here, and the init-failure ack remains as sub data.
                if (bRtn) {
                    csPrptyParamElement.AppendChild(csComponentsElement);
                    csInitXMLDoc.AppendChild(csComponentsElementInit);
                    csPrptyXMLDoc.Save();
                    csInitXMLDoc.Save();
                }

            } catch (Exception e) {
                HySLog.LogOut(HySLog.ONLINE,
                    "McModelGeneratorController::CreateSimulationInfo",
                    "Exception Catch ::" + e.Message);

                var tmpMcMdlDtGenAckInfo4 =
                    new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(false,
                    new HySString("異常終了検出"),
                    BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInfo4);

                bRtn = false;
            }

            // The project file is written even when earlier stages failed; it refers to the
            // structure file by csProjectFullPath.
            try {
                var csProjXMLDoc = new HySXmlWriter(
                    csProjectFolderPath + new HySString("\\") + csProjFileName);

                var csStartTime  = HySCalendar.CreateNowTime();
                // Stop time is the current time plus HySTime(6, 0, 0); the interval is
                // HySTime(60).
                var csStopTime   = csStartTime + new HySTime(6, 0, 0);
                var csComInterval = new HySTime(60);

                csStructInfo.ProjectXML(ref csProjXMLDoc, csProjectFullPath,
                    csStartTime, csStopTime, csComInterval);
                csProjXMLDoc.Save();
            } catch (Exception e) {
                HySLog.LogOut(HySLog.ONLINE,
                    "McModelGeneratorController::CreateSimulationInfo",
                    "Exception Catch :: " + e.Message);

                var tmpMcMdlDtGenAckInfo4 =
                    new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(false,
                    new HySString("プロジェクトファイル生成時に異常が発生しました"),
                    BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInfo4);

                // Only a failure here returns at once; earlier failures fall through to the end.
                return false;
            }

            // The success ack is set only when bRtn is true, so a failure ack stored earlier is
            // never overwritten.
            if (bRtn) {
                var tmpMcMdlDtGenAckInfo4 =
                    new BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo(true,
                    new HySString("モデル生成終了しました"),
                    BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo.MODEL_GENERATION_ACK);
                ((HySEventObject)csEvent).SetSubData(tmpMcMdlDtGenAckInfo4);
            }

            return bRtn;
        }

        /// <summary>
        /// Can be called while CreateSimulationInfo is running. It sets the shared flag, which
        /// stops the element loop at the next element and turns a false result from a generator
        /// into an interruption message. It also forwards the break to the current network
        /// generator.
        /// </summary>
        public virtual bool BreakCreation(ref HySSysEvent csEvent) {
            m_bBreakFlg = true;
            if ( m_csModelNetworkGenerator != null ) {
                m_csModelNetworkGenerator.BreakCreation();
            }
            return true;
        }

        //-------------------------------------------------------------
        //  #機能  :汎用処理実行環境を設定する
        //  #詳細  :
        //  #引数  :McBusiProcedure csBusiProc
        //  #戻値  :
        //  #補足  :
        //-------------------------------------------------------------
        public virtual void SetBusiProcedure(McBusiProcedure csBusiProc) {
            m_csBusiProc = csBusiProc;
        }

        //-------------------------------------------------------------
        //  #機能  :モデルデータ生成システムイベント送信
        //  #詳細  :
        //  #引数  :McMdlDtGenAckInfo csSubDt
        //  #戻値  :
        //  #補足  :
        //-------------------------------------------------------------
        protected virtual void PutAckEvent(BELVOLOR.CoreImpl.Data.McMdlDtGenAckInfo csSubDt) {
            // Builds a simulation-common event addressed to the viewer, carrying the ack as sub
            // data, aimed at the simulation kind of the business procedure.
            HySEventObject csEvt = new HySEventObject(
                HySSysEvent.OBJID_VIEWER, HySEventObject.CMND_SIMULATION_COMMON);
            csEvt.SetSubEventNo(HYSSOP.CoreImpl.HSSimulator.HySSimulatorDefine.SIMULATION_DATA_CREATE);
            csEvt.SetSubData(csSubDt);
            csEvt.SetToSimKind(m_csBusiProc.GetSimKind());

            // Throws if SetBusiProcedure has not been called, because m_csBusiProc would still be
            // null.
            m_csBusiProc.PutEvent(csEvt);
        }

        //-------------------------------------------------------------
        //  #機能  :システムイベントを発信する
        //  #詳細  :
        //  #引数  :HySSysEvent csEvent
        //  #戻値  :
        //  #補足  :
        //-------------------------------------------------------------
        protected virtual void PutEvent(HySSysEvent csEvent) {
            // Overwrites any destination already set on the event, so it always goes to the
            // viewer.
            csEvent.SetTo(HySSysEvent.OBJID_VIEWER);
            m_csBusiProc.PutEvent(csEvent);
        }
    }
}
