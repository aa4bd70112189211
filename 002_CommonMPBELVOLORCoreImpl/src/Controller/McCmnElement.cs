using System;
using System.Collections.Generic;
using System.Linq;
using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.CoreImpl.HSData;
using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.BELVOLOR.Interface.Model;
using CommonMP.BELVOLOR.Interface.Controller;
using CommonMP.BELVOLOR.Interface.Data;
using CommonMP.BELVOLOR.CoreImpl.Data;
using CommonMP.BELVOLOR.CoreImpl.Data.StructInfo;
using CommonMP.BELVOLOR.CoreImpl.Tool;
using CommonMP.BELVOLOR.Interface;
using CommonMP.HYSSOP.Interface;

namespace CommonMP.BELVOLOR.CoreImpl.Controller
{
    /// <summary>
    /// Common base class of McElement
    /// </summary>
    public abstract class McCmnElement : McElement
    {
        #region (1)Members
        /// <summary>
        /// McElement identifier
        /// </summary>
        protected HySID                 m_csID           = null;

        /// <summary>
        /// McElement name
        /// </summary>
        protected HySString             m_csName         = null;

        /// <summary>
        /// Calculation Model object for internal use
        /// </summary>
        protected McCalModel            m_csCalModel     = null;
        /// <summary>
        /// Shared by every element in the process. Each constructor advances it by one through
        /// Init(), and the default constructor builds its identifier from the new value.
        /// SetPrimNo() and FileIN() overwrite it.
        /// </summary>
        protected static ulong              m_lElmNo         = 0;
        /// <summary>
        /// Initialization Parameter
        /// </summary>
        protected McPropertyInfoRoot    m_csInitializeData = null;
        #endregion
        #region  (2)Virtual Methods
        /// <summary>
        /// Set Property
        /// <para> This method is called on Edit mode.</para>
        /// </summary>
        /// <param name="csElmID">McElement identifier</param>
        /// <param name="csMdlInfo">Structure information</param>
        /// <param name="csErrorInfo">Error information</param>
        /// <returns>Property setting result(TRUE:Success Setting/FALSE:Fail Setting)</returns>
        internal abstract bool SetProperty(HySID csElmID, McModelInfo csMdlInfo, ref McStructErrorInfo csErrorInfo);

        /// <summary>
        /// Set Property
        /// <para> This method is called on Online mode.</para>
        /// </summary>
        /// <param name="csElmID">McElement identifier</param>
        /// <param name="csMdlInfo">Structure information</param>
        /// <param name="csErrorInfo">Error information</param>
        /// <returns>Property setting result(TRUE:Success Setting/FALSE:Fail Setting)</returns>
        internal abstract bool SetOnlineProperty(HySID csElmID, McModelInfo csMdlInfo, ref McStructErrorInfo csErrorInfo);
        #endregion
        #region  (3)Public Methods
        /// <summary>
        /// Reset static McElement No.
        /// </summary>
        /// <param name="ulNo">Number</param>
        public static void SetPrimNo(ulong ulNo)
        {
            // Setting the counter to N makes the next element built with the default constructor
            // take number N+1, because Init() increments before the identifier is built.
            m_lElmNo = ulNo;
        }
        #endregion
        #region  (4)Private Methods
        #endregion

        #region (1)Members
        /// <summary>
        /// The send and receive port lists fix the order of the transfer information lists.
        /// Prepare() rebuilds those lists in port order, and FileIN() copies saved data into them
        /// by position.
        /// </summary>
        protected List<McReceivePort> m_csReceivePortList = new List<McReceivePort>();
        protected List<McSendPort>    m_csSendPortList    = new List<McSendPort>();
        /// <summary>
        /// Filled only by Prepare(). Until it runs, these lists are empty and the calculation model
        /// sees no transfer data.
        /// </summary>
        protected HySDataLinkedList   m_csReceiveInfoList = new HySDataLinkedList();
        /// <summary>
        /// The calculation model gets these lists by reference in Initialize(), IsAbleToCalculate()
        /// and DataFusion(). Callers must not replace them between those calls.
        /// </summary>
        protected HySDataLinkedList   m_csSendInfoList    = new HySDataLinkedList();
        /// <summary>
        /// How long after the end of the last Calculate(), the DataFusion() to be able to call
        /// </summary>
        protected long                m_lCalculate_Call_Before_DataFusion_Call = 1;
        #endregion
        #region (2)Constructor/Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public McCmnElement()
        {
            // Init() must run before the identifier is built. If the order were reversed, a new
            // element would take the number of the previous one and two elements could share an
            // identifier. For example, if the counter is 4, this element's identifier ends in 5.
            Init();
            HySID csID = new HySID(new HySString("Elm") + new HySString() + new HySString(m_lElmNo.ToString()));
            SetID(csID);
        }

        /// <summary>
        /// Constructor
        /// <para> Set identifier.</para>
        /// </summary>
        /// <param name="csID">McElement identifier</param>
        public McCmnElement(HySIdentifier csID)
        {
            // The counter still advances here even though its value goes unused, so numbers stay
            // unique for elements later built with the default constructor.
            Init();
            SetID(csID);
        }

        /// <summary>
        /// Initialization(Constructor)
        /// </summary>
        protected void Init()
        {
            // This is not synchronized, so elements built on several threads at once can be given
            // the same number.
            m_lElmNo++;
        }
        #endregion
        #region (3)Public Methods
        /// <summary>
        /// Setting identifier
        /// </summary>
        /// <param name="csID">McElement Identifier</param>
        public virtual void SetID(HySIdentifier csID)
        {
            // The cast throws InvalidCastException if the identifier is not a HySID.
            m_csID = (HySID)csID;

            // Keeps the calculation information identifier in step with the element. SetCalInfo()
            // does the same from the other side, so the order in which the model and the
            // identifier are set does not matter.
            if (m_csCalModel != null)
            {
                McCalInfo csCalInfo = m_csCalModel.GetCalInfo();
                if (csCalInfo != null)
                {
                    csCalInfo.SetID(csID);
                }
            }
        }

        /// <summary>
        /// Get identifier.
        /// </summary>
        /// <returns>McElement identifier</returns>
        public virtual HySIdentifier GetID()
        {
            return m_csID;
        }

        /// <summary>
        /// Compare identifier.
        /// </summary>
        /// <param name="sID">McElement identifier</param>
        /// <returns>Compare result(TRUE:same identifier/FALSE:not same)</returns>
        public virtual bool Equal(HySIdentifier sID)
        {
            // Throws NullReferenceException if no identifier has been set.
            return m_csID.Equals(sID);
        }

        /// <summary>
        /// Setting Element Name
        /// </summary>
        /// <param name="csName">Element Name</param>
        public virtual void SetElementName(HySString csName)
        {
            m_csName = csName;
        }

        /// <summary>
        /// Get Element Name
        /// </summary>
        /// <returns>Element Name</returns>
        public virtual HySString GetElementName()
        {
            return m_csName;
        }

        /// <summary>
        /// Add SendPort into element
        /// </summary>
        /// <param name="csSendPort">Send Port</param>
        /// <returns>Add SendPort result(TRUE:success Adding/FALSE:fail Adding)</returns>
        internal virtual bool AddSendPort(McPort csSendPort)
        {
            bool bRet = false;
            // Check send port type
            if (csSendPort is McSendPort)
            {
                // collect send ports
                McSendPort csPort = (McSendPort)csSendPort;
                // Wires the back reference before the port joins the list. GetUpperElementList()
                // relies on GetElement() of partner ports to find upstream elements.
                csPort.SetElement(this);
                // Duplicates are not checked, so adding the same port twice lists it twice.
                m_csSendPortList.Add(csPort);
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Add ReceivePort into element
        /// </summary>
        /// <param name="csReceivePort">Receive Port</param>
        /// <returns>Add ReceivePort result(TRUE:success Adding/FALSE:fail Adding)</returns>
        internal virtual bool AddReceivePort(McPort csReceivePort)
        {
            bool bRet = false;

            // Check receive port type
            if (csReceivePort is McReceivePort)
            {
                // collect receive ports
                McReceivePort csPort = (McReceivePort)csReceivePort;
                csPort.SetElement(this);
                m_csReceivePortList.Add(csPort);
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Delete port.
        /// </summary>
        /// <param name="csID">identifier</param>
        /// <returns>Delete port result(always TRUE)</returns>
        public virtual bool DeletePort(HySIdentifier csID)
        {
            // Only the first matching port in each list is removed. Because of the break, removing
            // from the list during the loop does not skip an entry. A port identifier is searched
            // in both the send and receive lists.
            int iCount = m_csSendPortList.Count;
            for (int iLoop = 0; iLoop < iCount; iLoop++)
            {
                McSendPort csPort = m_csSendPortList[iLoop];
                if (csPort.Equal(csID))
                {
                    // delete TranInfo from Send Information List
                    m_csSendInfoList.RemoveData(csPort.GetTranInfo());
                    // delete SendPort from SendPortList
                    m_csSendPortList.Remove(csPort);
                    break;
                }
            }

            iCount = m_csReceivePortList.Count;
            for (int iLoop = 0; iLoop < iCount; iLoop++)
            {
                McReceivePort csPort = m_csReceivePortList[iLoop];
                if (csPort.Equal(csID))
                {
                    //delete TranInfo from ReceiveInformation List
                    m_csReceiveInfoList.RemoveData(csPort.GetTranInfo());
                    //delete ReceivePort from ReceivePortList
                    m_csReceivePortList.Remove(csPort);
                    break;
                }
            }

            // Returns true even when no port matched.
            return true;
        }

        /// <summary>
        /// Get port.
        /// </summary>
        /// <param name="csPortID">identifier</param>
        /// <returns>Port object</returns>
        internal virtual McPort GetPort(HySIdentifier csPortID)
        {
            McPort csRet = null;
            int iCount = m_csSendPortList.Count;
            for (int iLoop = 0; iLoop < iCount; iLoop++)
            {
                McSendPort csPort = m_csSendPortList[iLoop];
                // Send ports are searched first. If a send port and a receive port share an
                // identifier, the send port is returned.
                if (csPort.Equal(csPortID))
                {
                    csRet = csPort;
                    break;
                }
            }

            if (csRet == null)
            {
                iCount = m_csReceivePortList.Count;
                for (int iLoop = 0; iLoop < iCount; iLoop++)
                {
                    McReceivePort csPort = m_csReceivePortList[iLoop];
                    if (csPort.Equal(csPortID))
                    {
                        csRet = csPort;
                        break;
                    }
                }
            }

            // Null when neither list holds the identifier.
            return csRet;
        }

        /// <summary>
        /// Creates the new instance of output data object
        /// </summary>
        /// <returns>Output data object</returns>
        public abstract McCmnElementOutData CreateOutData();

        /// <summary>
        /// Creates the new instance of the send port of class.
        /// </summary>
        /// <returns>a Send Port object</returns>
        internal virtual McSendPort CreateSendPort()
        {
            return new McSendPort();
        }

        /// <summary>
        /// Creates the new instance of the receive port of class.
        /// </summary>
        /// <returns>a Receive Port object</returns>
        internal virtual McReceivePort CreateReceivePort()
        {
            return new McReceivePort();
        }

        /// <summary>
        /// Setting calculation model object
        /// </summary>
        /// <param name="csCalModel">Calculation Model object for internal use</param>
        public virtual void SetCalModel(McCalModel csCalModel)
        {
            // Passing null detaches the model. Methods that call the model without a null check,
            // such as SetSimulationTime() and ReadyCalculation(), then throw
            // NullReferenceException.
            m_csCalModel = csCalModel;
            if (csCalModel != null)
            {
                m_csCalModel.SetElement(this);
            }
            else
            {
                HySLog.LogOut(HySLog.ONLINE, "McCmnElement::SetCalModel", "No CalModel");
            }
        }

        /// <summary>
        /// Get calculation model object
        /// </summary>
        /// <returns>Calculation Model object for internal use</returns>
        public virtual McCalModel GetCalModel()
        {
            return m_csCalModel;
        }

        /// <summary>
        /// Setting calculation information
        /// </summary>
        /// <param name="csCalInfo">calculation information</param>
        public virtual void SetCalInfo(McCalInfo csCalInfo)
        {
            // With no model attached the call is ignored, so the information is lost. Attach the
            // model with SetCalModel() first.
            if (m_csCalModel != null)
            {
                m_csCalModel.SetCalInfo(csCalInfo);
                if (csCalInfo != null)
                {
                    csCalInfo.SetID(GetID());
                }
            }
        }

        /// <summary>
        /// Get calculation information
        /// </summary>
        /// <returns>calculation information</returns>
        public virtual McCalInfo GetCalInfo()
        {
            McCalInfo csRet = null;
            if (m_csCalModel != null)
            {
                csRet = m_csCalModel.GetCalInfo();
            }
            return csRet;
        }

        /// <summary>
        /// Setting solution type
        /// </summary>
        /// <param name="elType">Solution Type</param>
        public virtual void SetSolutionType(McDefine.SolutionType elType)
        {
            if (m_csCalModel != null)
            {
                m_csCalModel.SetSolutionType(elType);
            }
        }

        /// <summary>
        /// Get solution type
        /// </summary>
        /// <returns>Solution Type</returns>
        public virtual McDefine.SolutionType GetSolutionType()
        {
            if (m_csCalModel != null)
            {
                return m_csCalModel.GetSolutionType();
            }
            // Default reported when no model is attached.
            return McDefine.SolutionType.CS;
        }

        /// <summary>
        /// Setting data fustion timing
        /// </summary>
        /// <param name="eDtFusionTiming">Data Fusion Timing</param>
        public virtual void SetDataFusionTiming(McDefine.DataFusionTiming eDtFusionTiming)
        {
            if (m_csCalModel != null)
            {
                m_csCalModel.SetDataFusionTiming(eDtFusionTiming);
            }
        }

        /// <summary>
        /// Get data fusion timing
        /// </summary>
        /// <returns>Data Fusion Timing</returns>
        public virtual McDefine.DataFusionTiming GetDataFusionTiming()
        {
            if (m_csCalModel != null)
            {
                return m_csCalModel.GetDataFusionTiming();
            }
            // Default reported when no model is attached.
            return McDefine.DataFusionTiming.PRE;
        }

        /// <summary>
        /// Setting simulation time
        /// </summary>
        /// <param name="csCalTime">Simulation Time</param>
        public virtual void SetSimulationTime(HySTime csCalTime)
        {
            // Assumes a calculation model has been set. This also holds for the other time setters
            // below.
            m_csCalModel.SetSimulationTime(csCalTime);
        }

        /// <summary>
        /// Set Start Time of element
        /// </summary>
        /// <param name="csStartTime"> Start Time </param>
        public virtual void SetStartTime(HySTime csStartTime)
        {
            m_csCalModel.SetStartTime(csStartTime);
        }

        /// <summary>
        /// Set Target Time of element
        /// </summary>
        /// <param name="csTgtTime"> Target Time </param>
        public virtual void SetTargetTime(HySTime csTgtTime)
        {
            m_csCalModel.SetTargetTime(csTgtTime);
        }

        /// <summary>
        /// Set CalTime of element
        /// </summary>
        /// <param name="csCalTime">Next CalTime</param>
        /// <param name="csDltTime">Next DltTime</param>
        public virtual void SetNextTargetTime(ref HySTime csCalTime, ref HySTime csDltTime)
        {
            // The model may replace both arguments, because they are passed by reference.
            m_csCalModel.SetNextTargetTime(ref csCalTime, ref csDltTime);
        }

        /// <summary>
        /// Set DeltaTime of element
        /// </summary>
        /// <param name="csDltTime"> Delta Time </param>
        public virtual void SetDeltaTime(HySTime csDltTime)
        {
            m_csCalModel.SetDeltaTime(csDltTime);
        }

        /// <summary>
        /// Setting simulation goal time
        /// </summary>
        /// <param name="csTm">Simulation Goal Time</param>
        public virtual void SetSimuGoalTime( HySTime csTm )
        {
            m_csCalModel.SetSimuGoalTime(csTm);
        }

        /// <summary>
        /// Set Initialize Date
        /// </summary>
        /// <param name="csInitializeData">
        /// Information to be set as a initial value of McElement
        /// </param>
        public virtual void PresetInitializeData( McPropertyInfoRoot csInitializeData )
        {
            // Stored without copying. The model receives this same reference by ref in
            // SimInitialize() and may replace it.
            m_csInitializeData = csInitializeData;
        }

        /// <summary>
        /// Get Initialize Date
        /// </summary>
        /// <returns>
        /// Information to be set as a initial value of McElement
        /// </returns>
        public virtual McPropertyInfoRoot GetInitializeData()
        {
            return m_csInitializeData;
        }

        /// <summary>
        /// Preparing Method
        /// </summary>
        /// <param name="csErrorInfo">Error information</param>
        /// <returns>
        /// Preparing Method result(TRUE:Success setting/FALSE:fail setting)
        /// </returns>
        public virtual bool Prepare(ref McStructErrorInfo csErrorInfo)
        {
            // Runs over every port even after an error, so all missing transfer information is
            // reported in one pass.
            bool bRet = true;
            // The list is cleared so that calling Prepare() again after ports change does not
            // duplicate entries.
            m_csSendInfoList.Clear();
            int iCount  = m_csSendPortList.Count;
            for (int iLoop = 0; iLoop < iCount; iLoop++)
            {
                McSendPort csSendPort = m_csSendPortList[iLoop];
                McTranInfo csTranInfo = csSendPort.GetTranInfo();
                if (csTranInfo != null)
            	{
                    m_csSendInfoList.AddLast(csTranInfo);
                    // Marks this element as the upstream end of the connection.
                    csTranInfo.GetCommonInf().SetUpperElement(this);
                }
                else
                {
                    // if it has not TranInfo, add error data.
                    ((McStructCheckData)csErrorInfo).AddCheckData(this.m_csID, new HySObjectKind("McElement"), CommonMP.BELVOLOR.Interface.McDefine.MessageLevel.ERROR, new HySString("McSendPort have not McTranInfo"));
                    // The cast assumes the error information object is a McStructCheckData, and
                    // throws InvalidCastException otherwise.
                    bRet = false;
                }
            }

            // Clear Receive Information List
            m_csReceiveInfoList.Clear();
            iCount = m_csReceivePortList.Count;    
            for (int iLoop = 0; iLoop < iCount; iLoop++)
            {
                McReceivePort csRcvPort  = m_csReceivePortList[iLoop];
                McTranInfo csTranInfo = csRcvPort.GetTranInfo();
                if (csTranInfo != null)
            	{
                    m_csReceiveInfoList.AddLast(csTranInfo);
                    // Marks this element as the downstream end of the connection.
                    csTranInfo.GetCommonInf().SetLowerElement(this);
                }
                else
                {
                    // if it has not TranInfo, add error data.
                    ((McStructCheckData)csErrorInfo).AddCheckData(this.m_csID, new HySObjectKind("McElement"), CommonMP.BELVOLOR.Interface.McDefine.MessageLevel.ERROR, new HySString("McReceivePort have not McTranInfo"));
                    bRet = false;
                }
            }
            // False if any port lacked transfer information. The ports that had it are still
            // listed.
            return bRet;
        }

        /// <summary>
        /// Initialize Method
        /// </summary>
        /// <returns>Initialize Method result(TRUE:Success Initialize/FALSE:Error Initialize)</returns>
        public virtual bool SimInitialize()
        {
            // Without a model this returns false and logs nothing.
            bool bRet = false;
            if (m_csCalModel != null)
            {
                // Try to Initialize
                try
                {
                    // Initialize() may replace the initialization data and both lists, because
                    // they are passed by reference.
                    bRet = m_csCalModel.Initialize(ref m_csInitializeData, ref m_csReceiveInfoList, ref m_csSendInfoList);
                }
                catch (Exception ex)
                {
                    HySLog.LogOut(HySLog.ONLINE, "McCmnElement::SimInitialize", "Initialize Exception Catch in Class(" + m_csCalModel.ToString() + ") :: " + ex.Message);
                    McLog.DebugOut(m_csCalModel.GetSimulationTime(), GetID(), McLog.SYSTEM, " Initialize Exception Catch", " in (" + m_csCalModel.ToString() + ") :: " + ex.Message);
                    bRet = false;
                }
                // if initialize finish, check the result
                if (!bRet)
                {
                    HySLog.LogOut(HySLog.TRIAL_RUN, "McCmnElement", "SimInitialize", "Initialize_ERROR :Model = " + m_csCalModel.ToString());
                }
            }
            return bRet;
        }

        /// <summary>
        /// Confirmation Method.
        /// </summary>
        /// <param name="csErrorInf">Error information</param>
        /// <returns>Status result(TRUE:Calculated/FALSE:No change)</returns> 
        public virtual bool IsAbleToCalculate(ref McStructErrorInfo csErrorInf)
        {
            bool bRet = true;
            if (m_csCalModel == null)
            {
                // A missing model is reported as an error instead of throwing.
                csErrorInf.AddSimuErrorData(m_csID, McModelLibraryDefine.ELEMENT, "McCalModel is not set");
                bRet = false;
            }
            else
            {
                // Try to Check
                try
                {
                    // An exception from the model is turned into false and an error entry, so one
                    // failing model does not stop the checks on other elements.
                    bRet = m_csCalModel.IsAbleToCalculate(ref m_csReceiveInfoList, ref m_csSendInfoList, ref csErrorInf);
                }
                catch (Exception ex)
                {
                    HySLog.LogOut(HySLog.ONLINE, "McCmnElement::Calculate", " IsAbleToCalculate Exception Catch in Class(" + m_csCalModel.ToString() + ") :: " + ex.Message);
                    McLog.DebugOut(m_csCalModel.GetSimulationTime(), GetID(), McLog.SYSTEM, " IsAbleToCalculate Exception Catch", " in (" + m_csCalModel.ToString() + ") :: " + ex.Message);
                    csErrorInf.AddSimuErrorData(GetID(), McModelLibraryDefine.ELEMENT, " IsAbleToCalculate Exception Catch in Class(" + m_csCalModel.ToString() + ") :: " + ex.Message);
                    bRet = false;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Calculating Method
        /// </summary>
        /// <returns>Calculating Method result</returns>
        public virtual long Calculate()
        {
            // -1 means either no model or an exception. Callers cannot tell these apart.
            long lRet = -1;
            if (m_csCalModel != null)
            {
                // Try to Calculate
                try
                {
                    lRet = m_csCalModel.Calculate(ref m_csReceiveInfoList);
                }
                catch (Exception ex)
                {
                    HySLog.LogOut(HySLog.ONLINE, "McCmnElement::Calculate", "Calculate Exception Catch in Class(" + m_csCalModel.ToString() + ") :: " + ex.Message);
                    McLog.DebugOut(m_csCalModel.GetSimulationTime(), GetID(), McLog.SYSTEM, " Calculate Exception Catch", " in (" + m_csCalModel.ToString() + ") :: " + ex.Message);
                    lRet = -1;
                }
                // Set Call Cont
                m_lCalculate_Call_Before_DataFusion_Call++;
            }
            return lRet;
        }

        /// <summary>
        /// Get converging status
        /// </summary>
        /// <returns> Converging status(TRUE:convergence/FALSE:not convergence)</returns>
        public virtual bool IsConverged()
        {
            bool bRet = false;
            if (m_csCalModel != null)
            {
                // Try to Check Convergence
                try
                {
                    // Without a model this reports not converged.
                    bRet = m_csCalModel.IsConverged();
                }
                catch (Exception ex)
                {
                    HySLog.LogOut(HySLog.ONLINE, "McCmnElement::IsConverged", "IsConverged Exception Catch in Class(" + m_csCalModel.ToString() + ") :: " + ex.Message);
                    McLog.DebugOut(m_csCalModel.GetSimulationTime(), GetID(), McLog.SYSTEM, " IsConverged Exception Catch", " in (" + m_csCalModel.ToString() + ") :: " + ex.Message);
                    // An exception counts as converged so that the iteration loop ends instead of
                    // retrying the failing model.
                    bRet = true;
                }
            }
            return bRet;
        }

        /// <summary>
        /// DataFusion method
        /// </summary>
        /// <returns>DataFusion result(-1:fail)</returns>
        public virtual long DataFusion()
        {
            // -1 means no model. 0 means fusion was skipped because Calculate() has not run since
            // the last fusion.
            long lRet = -1;
            if (m_csCalModel != null)
            {
                lRet = 0;
                // Skips repeat fusion of the same output. Example: Calculate(), DataFusion(),
                // DataFusion() fuses once, and the second call returns 0.
                if (m_lCalculate_Call_Before_DataFusion_Call > 0)
                {
                    // Try to Data Fusion
                    try
                    {
                        lRet = m_csCalModel.DataFusion(ref m_csSendInfoList);
                    }
                    catch (Exception ex)
                    {
                        HySLog.LogOut(HySLog.ONLINE, "McCmnElement::Calculate", "DataFusion Exception Catch in Class(" + m_csCalModel.ToString() + ") :: " + ex.Message);
                        McLog.DebugOut(m_csCalModel.GetSimulationTime(), GetID(), McLog.SYSTEM, " DataFusion Exception Catch", " in (" + m_csCalModel.ToString() + ") :: " + ex.Message);
                        lRet = -1;
                    }
                }
                // Initialize Calls
                m_lCalculate_Call_Before_DataFusion_Call = 0;
            }
            return lRet;
        }

        /// <summary>
        /// ForceDataFusion method
        /// </summary>
        /// <returns>DataFusion result</returns>
        public virtual long ForceDataFusion()
        {
            // Raising the count guarantees that the guard in DataFusion() passes even if
            // Calculate() has not run.
            m_lCalculate_Call_Before_DataFusion_Call++;
            return DataFusion();
        }

        /// <summary>
        /// Get Calculate Status
        /// </summary>
        /// <returns>Calculate Status(ready condition/not ready condition)</returns>
        public virtual bool ReadyCalculation()
        {
            // Assumes a calculation model has been set. The exception handler itself calls the
            // model, so with no model the NullReferenceException escapes from the catch block.
            // This applies to the methods below as well.
            bool bRet = false;
            // Try to prepare calculation
            try
            {
                bRet = m_csCalModel.ReadyCalculation();
            }
            catch (Exception ex)
            {
                HySLog.LogOut(HySLog.ONLINE, "McCmnElement::ReadyCalculation", "ReadyCalculation Exception Catch in Class(" + m_csCalModel.ToString() + ") :: " + ex.Message);
                McLog.DebugOut(m_csCalModel.GetSimulationTime(), GetID(), McLog.SYSTEM, " ReadyCalculation Exception Catch", " in (" + m_csCalModel.ToString() + ") :: " + ex.Message);
                bRet = false;
            }
            // if calculation model can not be set its data to ready to calculation, add error information
            if (!bRet)
            {
                HySLog.LogOut(HySLog.TRIAL_RUN, "McCmnElement", "ReadyCalculation", "ReadyCalculation_ERROR :Model = " + m_csCalModel.ToString());
            }
            return bRet;
        }

        /// <summary>
        /// Terminate Method
        /// </summary>
        /// <returns>Terminate Method result</returns>
        public virtual bool CompleteCalculation()
        {
            bool bRet = false;
            // Try to Close Model
            try
            {
                bRet = m_csCalModel.CompleteCalculation();
            }
            catch (Exception ex)
            {
                HySLog.LogOut(HySLog.ONLINE, "McCmnElement::CompleteCalculation", "CompleteCalculation Exception Catch in Class(" + m_csCalModel.ToString() + ") :: " + ex.Message);
                McLog.DebugOut(m_csCalModel.GetSimulationTime(), GetID(), McLog.SYSTEM, " CompleteCalculation Exception Catch", " in (" + m_csCalModel.ToString() + ") :: " + ex.Message);
                bRet = false;
            }
            // if close has not been finish, add error information
            if (!bRet)
            {
                HySLog.LogOut(HySLog.TRIAL_RUN, "McCmnElement", "CompleteCalculation", "CompleteCalculation_ERROR :Model = " + m_csCalModel.ToString());
            }
            return bRet;
        }

        /// <summary>
        /// Suspend method
        /// </summary>
        /// <returns>Suspend method result(False:FAIL/True:SUCCESS)</returns>
        public virtual bool SuspendCalculation()
        {
            bool bRet = false;
            // Try to Suspend Model
            try
            {
                bRet = m_csCalModel.SuspendCalculation();
            }
            catch (Exception ex)
            {
                HySLog.LogOut(HySLog.ONLINE, "McCmnElement::SuspendCalculation", "SuspendCalculation Exception Catch in Class(" + m_csCalModel.ToString() + ") :: " + ex.Message);
                McLog.DebugOut(m_csCalModel.GetSimulationTime(), GetID(), McLog.SYSTEM, " SuspendCalculation Exception Catch", " in (" + m_csCalModel.ToString() + ") :: " + ex.Message);
                bRet = false;
            }
            // if suspendCalculation has not been finish, add error information
            if (!bRet)
            {
                HySLog.LogOut(HySLog.TRIAL_RUN, "McCmnElement", "SuspendCalculation", "SuspendCalculation :Model = " + m_csCalModel.ToString());
            }
            return bRet;
        }

        /// <summary>
        /// Gain Simulation time
        /// </summary>
        public virtual void GainSimulationTime()
        {
            m_csCalModel.GainSimulationTime();
        }

        /// <summary>
        /// Change deltaTime automatically
        /// </summary>
        public virtual void ChangeDeltaTimeAutomatically()
        {
            m_csCalModel.ChangeDeltaTimeAutomatically();
        }

        /// <summary>
        /// Getting Upper element list
        /// </summary>
        /// <returns>Upper element list</returns>
        internal virtual List<McElement> GetUpperElementList()
        {
            List<McElement> csUpperElementList = new List<McElement>();
            McSendPort csUpperSendPort = null;

            // Only receive ports are walked. An upstream element is the owner of a partner send
            // port.
            long lReceivePortCount = m_csReceivePortList.Count;
            for (int iCount = 0; iCount < lReceivePortCount; iCount++)
            {
                csUpperSendPort = m_csReceivePortList[iCount].GetPartnerPort();
                // the port exist, and it is not inner send port
                if (csUpperSendPort != null && !(csUpperSendPort is McInnerSndPort))
                {
                    McElement csUpperElement = csUpperSendPort.GetElement();
                    if (csUpperElement != null)
                    {
                        // Duplicates are not removed. An element linked through two ports appears
                        // twice.
                        csUpperElementList.Add(csUpperElement);
                    }
                }
            }
            return csUpperElementList;
        }

        /// <summary>
        /// Setting simulation data containe
        /// </summary>
        /// <param name="csDataContainer">Simulation data containe object</param>
        public virtual void SetSimDataContainer(HySSimulationDataContainer csDataContainer)
        {
            m_csCalModel.SetSimDataContainer(csDataContainer);
        }

        /// <summary>
        /// Setting simulation identifier
        /// </summary>
        /// <param name="csSimulationID">Simulation identifier</param>
        public virtual void SetSimulationID(HySIdentifier csSimulationID)
        {
            m_csCalModel.SetSimulationID(csSimulationID);
        }

        /// <summary>
        /// Outputing  method as a file is in McCmnElementOutData class
        /// </summary>
        /// <param name="csData">A data contain the block information</param>
        /// <returns>Out as a file result(true:success/false:fail)</returns>
        public virtual bool FileOUT(HySDataRoot csData)
        {
            bool bRet = false;
            // Anything other than a McCmnElementOutData, including null, returns false without
            // calling the model.
            if ((csData != null) && (csData is McCmnElementOutData))
            {
                // Create data to save
                McCmnElementOutData csmcOutData = (McCmnElementOutData)csData;

                // copy McElement data
                csmcOutData.SetID(m_csID);
                // The send and receive lists are stored in their current order. FileIN() restores
                // them by position, so the port order must be the same when the data is read back.
                csmcOutData.SetTranInfoData(CommonMP.BELVOLOR.Interface.McDefine.SEND_INFO, m_csSendInfoList);
                csmcOutData.SetTranInfoData(CommonMP.BELVOLOR.Interface.McDefine.RECEIVE_INFO, m_csReceiveInfoList);
                // Saves the shared element counter. FileIN() restores it for the whole process,
                // not just this element.
                csmcOutData.SetElmNo(m_lElmNo);
                csmcOutData.SetCalculateCallNum(m_lCalculate_Call_Before_DataFusion_Call);

                // Try to OUT file
                try
                {
                    // The model gets the same data object, so it can add its own state after the
                    // element fields.
                    bRet = m_csCalModel.FileOUT(csData);
                }
                catch (Exception ex)
                {
                    HySLog.LogOut(HySLog.ONLINE, "McCmnElement::FileOUT", "FileOUT Exception Catch in Class(" + m_csCalModel.ToString() + ") :: " + ex.Message);
                    McLog.DebugOut(m_csCalModel.GetSimulationTime(), GetID(), McLog.SYSTEM, " FileOUT Exception Catch", " in (" + m_csCalModel.ToString() + ") :: " + ex.Message);
                    bRet = false;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Acquiring the file in data object by an argument inputs the contained information
        /// </summary>
        /// <param name="csData">File in data</param>
        /// <returns>File in result(true:success/false:fail)</returns>
        public virtual bool FileIN(HySDataRoot csData)
        {
            bool bRet = true;
            // Rejects the data before changing anything, so a wrong type leaves the element
            // untouched.
            if ((csData == null) || !(csData is McCmnElementOutData))
            {
                return false;
            }
            McCmnElementOutData csmcOutData = (McCmnElementOutData)csData;

            // Copy McElement data
            m_csID = csmcOutData.GetID();
            
            long lCount = 0;
            long lCountLoop = 0;

            // Copy File in Receive Data into Member 
            lCount = m_csReceiveInfoList.GetCount();
            // Both cursors are positioned only when there is something to copy.
            if (lCount != 0)
            {
                m_csReceiveInfoList.SetCursorFirst();
                csmcOutData.GetTranInfoData(CommonMP.BELVOLOR.Interface.McDefine.RECEIVE_INFO).SetCursorFirst();
            }

            // Copies by position and uses the current list's count. The saved list must hold at
            // least as many entries in the same order, or the wrong information is copied or the
            // cast fails.
            for (lCountLoop = 0; lCountLoop < lCount; lCountLoop++)
            {
                McTranInfo csMemberTranInfo = (McTranInfo)m_csReceiveInfoList.GetCursorData();
                McTranInfo csFileInTranInfo = (McTranInfo)csmcOutData.GetTranInfoData(CommonMP.BELVOLOR.Interface.McDefine.RECEIVE_INFO).GetCursorData();

                // Copies into the existing objects instead of replacing them, so the references
                // the ports and the model hold stay valid.
                csMemberTranInfo.CopyInfo(csFileInTranInfo);

                m_csReceiveInfoList.MoveCursorNext();
                csmcOutData.GetTranInfoData(CommonMP.BELVOLOR.Interface.McDefine.RECEIVE_INFO).MoveCursorNext();
            }

            // Copy File in Send Data into Member 
            lCount = m_csSendInfoList.GetCount();
            if (lCount != 0)
            {
                m_csSendInfoList.SetCursorFirst();
                csmcOutData.GetTranInfoData(CommonMP.BELVOLOR.Interface.McDefine.SEND_INFO).SetCursorFirst();
            }

            for (lCountLoop = 0; lCountLoop < lCount; lCountLoop++)
            {
                McTranInfo csMemberTranInfo = (McTranInfo)m_csSendInfoList.GetCursorData();
                McTranInfo csFileInTranInfo = (McTranInfo)csmcOutData.GetTranInfoData(CommonMP.BELVOLOR.Interface.McDefine.SEND_INFO).GetCursorData();

                csMemberTranInfo.CopyInfo(csFileInTranInfo);

                m_csSendInfoList.MoveCursorNext();
                csmcOutData.GetTranInfoData(CommonMP.BELVOLOR.Interface.McDefine.SEND_INFO).MoveCursorNext();
            }

            // Sets the process-wide counter, which affects numbering for every element created
            // afterwards.
            m_lElmNo = csmcOutData.GetElmNo();
            // Restores the count so that DataFusion() skips or runs exactly as it would have
            // before saving.
            m_lCalculate_Call_Before_DataFusion_Call = csmcOutData.GetCalculateCallNum();

            // called PostDeserialize if Shallow
            if (m_csID != null)                          m_csID.PostDeserialize();

            // Try to In file
            try
            {
                // Element fields are already overwritten at this point. If the model fails, the
                // method returns false but those fields are not rolled back.
                bRet = m_csCalModel.FileIN(csData);
            }
            catch (Exception ex)
            {
                HySLog.LogOut(HySLog.ONLINE, "McCmnElement::FileIN", "FileIN Exception Catch in Class(" + m_csCalModel.ToString() + ") :: " + ex.Message);
                McLog.DebugOut(m_csCalModel.GetSimulationTime(), GetID(), McLog.SYSTEM, " FileIN Exception Catch", " in (" + m_csCalModel.ToString() + ") :: " + ex.Message);
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Clear Transfer Data container
        /// </summary>
        public virtual void ResetTranInfo()
        {
            McTranInfo  csTranInfo = null;

            // Clear Receive Tran Info
            long lCount         = m_csReceiveInfoList.GetCount();
            // Only entries gathered by Prepare() are reset. Ports with no transfer information are
            // not in these lists.
            m_csReceiveInfoList.SetCursorFirst();
            for (long lLoopCount = 0; lLoopCount < lCount; lLoopCount++)
            {
                csTranInfo = (McTranInfo)m_csReceiveInfoList.GetCursorData();
                csTranInfo.ResetData();
                m_csReceiveInfoList.MoveCursorNext();
            }

            // Clear Send Tran Info
            lCount         = m_csSendInfoList.GetCount();
            m_csSendInfoList.SetCursorFirst();
            for (long lLoopCount = 0; lLoopCount < lCount; lLoopCount++)
            {
                csTranInfo = (McTranInfo)m_csSendInfoList.GetCursorData();
                csTranInfo.ResetData();
                m_csSendInfoList.MoveCursorNext();
            }
        }

        /// <summary>
        /// Memorize command
        /// </summary>
        /// <param name="bMemLvl">The memory level</param>
        public virtual void Memorize(McDefine.ElementMemoryLevel bMemLvl)
        {
            //Check the Out level
            if (bMemLvl == McDefine.ElementMemoryLevel.INSIDE)
            {
                //Try to OUT the Model in individuality
                try
                {
                    // Exceptions are logged and swallowed, so the send ports are still saved after
                    // a model failure.
                    m_csCalModel.Memorize();
                }
                catch (Exception ex)
                {
                    HySLog.LogOut(HySLog.ONLINE, "McCmnElement::Memorize", "Memorize Exception Catch in Class(" + m_csCalModel.ToString() + ") :: " + ex.Message);
                    McLog.DebugOut(m_csCalModel.GetSimulationTime(), GetID(), McLog.SYSTEM, " Memorize Exception Catch", " in (" + m_csCalModel.ToString() + ") :: " + ex.Message);
                }
            }
            //Out is ports
            int iCount = m_csSendPortList.Count;
            for (int iLoop = 0; iLoop < iCount; iLoop++)
            {
                // Only send ports keep state. Receive ports are not memorized.
                m_csSendPortList[iLoop].Memorize();
            }
        }

        /// <summary>
        /// Remember command
        /// </summary>
        /// <param name="bMemLvl">The memory level</param>
        public virtual void Remember(McDefine.ElementMemoryLevel bMemLvl)
        {
            //Check the Out level
            if (bMemLvl == McDefine.ElementMemoryLevel.INSIDE)
            {
                //Try to IN the Model in individuality
                try
                {
                    // Must pair with Memorize() at the same level, or the model and the ports are
                    // restored from different points.
                    m_csCalModel.Remember();
                }
                catch (Exception ex)
                {
                    HySLog.LogOut(HySLog.ONLINE, "McCmnElement::Remember", "Remember Exception Catch in Class(" + m_csCalModel.ToString() + ") :: " + ex.Message);
                    McLog.DebugOut(m_csCalModel.GetSimulationTime(), GetID(), McLog.SYSTEM, " Remember Exception Catch", " in (" + m_csCalModel.ToString() + ") :: " + ex.Message);
                }
            }
            //Out is ports
            int iCount = m_csSendPortList.Count;
            for (int iLoop = 0; iLoop < iCount; iLoop++)
            {
                // Restores the send port state saved by Memorize(). Receive ports are not
                // restored.
                m_csSendPortList[iLoop].Remember();
            }
        }
        #endregion
        #region (4)Private Methods
        #endregion
    }//End of public abstract class McCmnElement : McElement
}
