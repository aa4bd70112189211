/* Include files */
using System;
using System.Threading;

using CommonMP.HYSSOP.Interface.HSData;
using CommonMP.HYSSOP.Interface.HSSimulator;
using CommonMP.HYSSOP.Interface.HSController;

using CommonMP.HYSSOP.CoreImpl.HSTools;
using CommonMP.HYSSOP.CoreImpl.HSData;

/**
 * Simulation thread controller implementation class
 */
namespace CommonMP.HYSSOP.CoreImpl.HSController {

    /// <summary>
    /// Accepts command events for one simulator, handles some on the caller's thread and hands
    /// initialise, start, restart and stop work to a single worker thread through a queue; replies
    /// go out as notice events through PutEvent.
    /// </summary>
    public class HySSimThreadController:HySSysUnit,HySSimThreadCtl {
        /* Static constant */
        protected static readonly bool THREAD_NOT_WORK = false;
        /// <summary>
        /// The two values of m_bThreadStatus: no worker thread is running, or one has been started
        /// and has not yet left its loop.
        /// </summary>
        protected static readonly bool THREAD_AT_WORK = true;

        /* Private data */
        protected HySSimulatorRoot            m_csSimulator;
        protected HySControllerRoot           m_csController;
        protected HySSimScheduleUnit          m_csSimScheduleUnit;
        /// <summary>
        /// Commands for the worker: StartSimulation, RestartSimulation, a deferred
        /// InitializeSimulation and ThreadStop push here, and ThreadRun pulls them one at a time,
        /// waiting while it is empty.
        /// </summary>
        protected HySQueue                    m_csQueue = new HySQueue(16);
        /// <summary>
        /// Held for the whole of EventCallback, so only one incoming command is handled at a time.
        /// </summary>
        protected HySMutex                    m_csEventCallBackLock = new HySMutex();
        /// <summary>
        /// Taken by ThreadStart and released by the new worker in ThreadRun once it runs, so a
        /// second ThreadStart waits until the first worker is up.
        /// </summary>
        protected HySMutex                    m_csThreadTransitionLock = new HySMutex();
        /// <summary>
        /// Written by ThreadStart and by the worker as it begins and ends; ExitOK,
        /// ThreadStopWatchDog and the command handlers read it to decide whether a worker is
        /// running.
        /// </summary>
        protected bool                        m_bThreadStatus = THREAD_NOT_WORK;
        /// <summary>
        /// Text set by SetSuppMessage; each notice sent carries a copy and then clears it, so a
        /// message goes out once.
        /// </summary>
        protected HySString                   m_csSndMessage = new HySString("");

        /**
         * Constructor
         * @param   csSimulator : Controlled simulator
         */
        public HySSimThreadController(HySSimulatorRoot csSimulator) {
          m_csSimulator = csSimulator;
          // Registers this controller with the simulator, so the simulator holds a reference back
          // to it.
          m_csSimulator.SetSimThreadCtl(this);
        }
        
        /**
         * Acquisition method of the simulator
         * @return  Controlled simulator
         */ 
        public HySSimulatorRoot GetSimulator() {
          return m_csSimulator;
        }

        /// <summary>
        /// When set, outgoing events go to the schedule unit instead of the controller, and the
        /// controller is in shared rather than individual operation, which changes
        /// NoticeCompleteCalculation and ReportSimuProgress.
        /// </summary>
        public void SetSimScheduleUnit(HySSimScheduleUnit csSimScheduleUnit) {
          m_csSimScheduleUnit = csSimScheduleUnit;
        }

        public void SetController(HySControllerRoot csCtl) {
            m_csController = csCtl;
        }

        /* CallBack function of the event */
        public virtual bool EventCallback(HySSysEvent csEvent) {
          m_csEventCallBackLock.Wait();
          bool Result = false;
          // Every incoming event must be a HySEventObject; the cast throws otherwise, before any
          // handler runs.
          long l_eventno = ((HySEventObject)csEvent).GetEventNo();

          /* Model construction complete */
          if(l_eventno == HySEventObject.CMND_MODEL_CONSTRUCTION) {
              Result = ModelConstruction(csEvent);
          }
          /* Initialization of simulation complete */
          else  if(l_eventno == HySEventObject.CMND_INITIALIZE_SIMULATION) {
              Result = InitializeSimulation(csEvent);
          }
          /* Calculation start of simulation */
          else if(l_eventno == HySEventObject.CMND_START_SIMULATION) {
              Result = StartSimulation(csEvent);
          }
          /* Pause of simulation */
          else if(l_eventno == HySEventObject.CMND_PAUSE_SIMULATION) {
              Result = PauseSimulation(csEvent);
          }
          /* Restart of simulation */
          else if(l_eventno == HySEventObject.CMND_RESTART_SIMULATION) {
              Result = RestartSimulation(csEvent);
          }
          /* Calculation end of simulation */
          else if(l_eventno == HySEventObject.CMND_STOP_SIMULATION) {
              Result = StopSimulation(csEvent);
          }
          /* Progress Notice of Calculation */
          else if(l_eventno == HySEventObject.CMND_REPORT_SIMU_PROGRESS) {
              Result = ReportSimuProgress(csEvent);
          }
          /* Others */
          else {
            // An event number not matched above is passed to the simulator unchanged and its
            // result returned.
            Result = m_csSimulator.CmdArbitraryEvent(csEvent);
          }

          m_csEventCallBackLock.Release();
          return Result;
        }

        public virtual bool PutEvent(HySSysEvent csEvent) {
          /* Embedded event destination information */
          ((HySEventObject)csEvent).SetToSimKind(m_csSimulator.GetSimKind());
          ((HySEventObject)csEvent).SetSuppID((HySID)m_csSimulator.GetID());
          // Every outgoing event is first stamped with this simulator's kind and ID; with a
          // schedule unit set it goes there, otherwise to the controller, which must then have
          // been set through SetController.
          if(m_csSimScheduleUnit != null) {
            return m_csSimScheduleUnit.PutEvent(csEvent);
          }
          return m_csController.PutEvent(csEvent);
        }

        public virtual bool ExitOK() {
          // True only when no worker thread is running.
          if(m_bThreadStatus == THREAD_NOT_WORK) {
            return true;
          }
          return false;
        }

        public virtual void NoticeCompleteCalculation() {
          HySEventObject l_revent =
              new HySEventObject(HySSysEvent.OBJID_BUSIPROCEDURE,
                                 HySEventObject.NOTICE_COMPLETE_SIMULATION);

          // The notice carries a copy of the pending message; clearing the original keeps the next
          // notice from repeating it.
          l_revent.SetSubData(m_csSndMessage.Clone());
          m_csSndMessage.SetChar("");
          PutEvent(l_revent);

          /* In individual operation */
          if(m_csSimScheduleUnit == null) {
            // Without a schedule unit nothing else ends the run, so StopSimulation is called here:
            // it tells the simulator to stop and queues a stop for the worker, which leaves its
            // loop once it reaches that event.
            l_revent = new HySEventObject(HySSysEvent.OBJID_SIMULATOR,
                                          HySEventObject.CMND_STOP_SIMULATION);
            StopSimulation(l_revent);
          }
        }

        public virtual void NoticeCalculationAbend() {
          HySEventObject l_revent =
          new HySEventObject(HySSysEvent.OBJID_BUSIPROCEDURE,
                             HySEventObject.NOTICE_SIMULATION_ABEND);

          // Reports an abnormal end with the pending message, but unlike the completion notice
          // does not stop the worker.
          l_revent.SetSubData(m_csSndMessage.Clone());
          m_csSndMessage.SetChar("");
          PutEvent(l_revent);
        }

        /* Private functions */

        /* Processing of the event */
        /* Model construction */
        protected virtual bool ModelConstruction(HySSysEvent csEvent) {
          HySLog.LogOut(HySLog.SYSTEM_DEBUG,
                        "HySSimThreadController::ModelConstruction", "start");

          // A running calculation is stopped and the worker is told to exit, and waited for,
          // before the model is rebuilt.
          if(m_bThreadStatus == THREAD_AT_WORK) {
            // If the thread is operating, stop
            HySEventObject l_sevent =
                new HySEventObject(HySSysEvent.OBJID_SIMULATOR,
                                   HySEventObject.CMND_STOP_SIMULATION);
            m_csSimulator.CmdStopSimulation(l_sevent);
          }
          // Thread stop processing
          ThreadStop();
          // Blocks until the worker has ended or the watchdog's wait runs out.
          ThreadStopWatchDog();

          // Send model construction
          bool Result = m_csSimulator.ModelConstruction(csEvent);

          HySEventObject l_revent = null;
          // The reply is OK or NG according to the simulator's result and carries the pending
          // message.
          if(Result) {
            l_revent = new HySEventObject(HySSysEvent.OBJID_BUSIPROCEDURE,
                                          HySEventObject.NOTICE_OK_MODEL_CONSTRUCTION);
          } else {
            l_revent = new HySEventObject(HySSysEvent.OBJID_BUSIPROCEDURE,
                                          HySEventObject.NOTICE_NG_MODEL_CONSTRUCTION);
          }

          l_revent.SetToSimKind(m_csSimulator.GetSimKind());
          l_revent.SetSuppID((HySID)m_csSimulator.GetID());
          l_revent.SetSubData(m_csSndMessage.Clone());
          m_csSndMessage.SetChar("");

          PutEvent(l_revent);
          return Result;
        }

        /// <summary>
        /// Only logs and reports success; nothing is released here.
        /// </summary>
        public virtual bool DeleteSimulator() {
          HySLog.LogOut(HySLog.SYSTEM_DEBUG,
                        "HySSimThreadController::DeleteSimulator", "start");
          return true;
        }

        /* Initialization of simulation */
        protected virtual bool InitializeSimulation(HySSysEvent csEvent) {
          HySLog.LogOut(HySLog.SYSTEM_DEBUG,
                        "HySSimThreadController::InitializeSimulation","start");

          bool Result = true;

          // While a worker runs, the simulator is paused and the initialise is queued, so the
          // worker performs it in ThreadRun after its current command returns.
          if(m_bThreadStatus == THREAD_AT_WORK) {
            /* If the thread is stopping - wait until thread stop is complete */
            m_csSimulator.CmdPauseSimulation(csEvent);
            Result = m_csQueue.PushObject(csEvent);

          } else {
            /* Initialization of simulation */
            System.GC.Collect();

            // Start, goal, current and delta time are copied from the simulation data container
            // into the simulator before it initialises, here on the caller's thread; ThreadRun
            // makes the same copy for a queued initialise.
            HySSimulationDataContainer l_simdata =
            m_csSimulator.GetContainer() as HySSimulationDataContainer;

            m_csSimulator.SetSimuStartTime(l_simdata.GetStartTime());
            m_csSimulator.SetSimuGoalTime(l_simdata.GetGoalTime());
            m_csSimulator.SetSimuTime(l_simdata.GetSimuTime());
            m_csSimulator.SetSimuDeltaTime(l_simdata.GetDeltaTime());

            Result = m_csSimulator.CmdInitializeSimulation(csEvent);

            //要求元への通知はシミュレーションからのメッセージで判断する
          }
          return Result;
        }

        /* Simulation start */
        protected virtual bool StartSimulation(HySSysEvent csEvent) {
          HySLog.LogOut(HySLog.SYSTEM_DEBUG,
                        "HySSimThreadController::StartSimulation","start");

          if(m_bThreadStatus == THREAD_AT_WORK) {
            /* Force stop processing if the thread is operating, */
            /* do not specify the progress report at the time of stop */
            HySEventObject Event =
            new HySEventObject(HySSysEvent.OBJID_SIMULATOR,
                               HySEventObject.CMND_STOP_SIMULATION);
            // After this, ThreadStop queues a stop for the old worker and the watchdog waits for
            // it to end before a new worker starts; the start event is pushed last so the new
            // worker finds it.
            m_csSimulator.CmdStopSimulation(Event);
          }

          /* Periodic thread stop */
          ThreadStop();

          /* Stopping determination ... Watch dog */
          ThreadStopWatchDog();

          /* Thread start */
          ThreadStart();

          /* Add Processing Request to Queue */
          return m_csQueue.PushObject(csEvent);
        }

        /* Simulation pause */
        protected virtual bool PauseSimulation(HySSysEvent csEvent) {
          HySLog.LogOut(HySLog.SYSTEM_DEBUG,
                        "HySSimThreadController::PauseSimulation", "start");
          // Runs directly on the caller's thread; the worker stays in its loop and can later take
          // a restart.
          return m_csSimulator.CmdPauseSimulation(csEvent);
        }

        /* Simulation restart */
        protected virtual bool RestartSimulation(HySSysEvent csEvent) {
          HySLog.LogOut(HySLog.SYSTEM_DEBUG,
                        "HySSimThreadController::RestartSimulation", "start");

          //双方向通信不正値設定を出さないようにするために連携パラメータ再更新
          HySSimulationDataContainer l_simdata =
          m_csSimulator.GetContainer() as HySSimulationDataContainer;
          // Goal and delta time are re-read from the container before resuming, so values changed
          // while paused take effect; start and current time are left as they are.
          m_csSimulator.SetSimuGoalTime(l_simdata.GetGoalTime());
          m_csSimulator.SetSimuDeltaTime(l_simdata.GetDeltaTime());

          // With no worker, one is started and the simulator's pause command is sent before the
          // restart is queued; with a worker running the restart is only queued.
          if(m_bThreadStatus == THREAD_NOT_WORK) {
            ThreadStart(); /* Start Thread */

            m_csSimulator.CmdPauseSimulation(csEvent); //要求元への通知

            return m_csQueue.PushObject(csEvent);
          }
          return m_csQueue.PushObject(csEvent);
        }

        /* Simulation end */
        protected virtual bool StopSimulation(HySSysEvent csEvent) {
          HySLog.LogOut(HySLog.SYSTEM_DEBUG,
                        "HySSimThreadController::StopSimulation", "start");

          // The stop goes to the simulator at once and a stop is queued for the worker; this
          // returns without waiting for the worker to end.
          bool Result = m_csSimulator.CmdStopSimulation(csEvent);

          ThreadStop(); /* Periodic thread stop */

          return Result;
        }

        /* Progress Notice */
        protected virtual bool ReportSimuProgress(HySSysEvent csEvent) {
          long Progress = 0;

          // The incoming event itself is reused, retargeted to the business procedure and
          // renumbered as a progress notice.
          HySEventObject ProgressEvent = (HySEventObject)csEvent;
          ProgressEvent.SetTo(HySSysEvent.OBJID_BUSIPROCEDURE);
          ProgressEvent.SetEventNo(HySEventObject.NOTICE_REPORT_SIMU_PROGRESS);
          ProgressEvent.SetSubEventNo(Progress);

          // Example: with a schedule unit set, the notice goes out with sub-event number 0 and its
          // data as it arrived; in individual operation it carries the simulator's progress and
          // current time.
          if(m_csSimScheduleUnit == null) {
            /* Single operation only since it is shared by multiple simulator */
            Progress = m_csSimulator.GetSimulationProgress(csEvent);
            ProgressEvent.SetSubEventNo(Progress);
            ProgressEvent.SetData(m_csSimulator.GetSimuTime());
          }

          return PutEvent(ProgressEvent);
        }

        /* Thread control method */
        /* Thread start */
        protected virtual void ThreadStart() {

          // Checked once without the lock and again after taking it, so two callers cannot both
          // start a worker.
          if(m_bThreadStatus == THREAD_NOT_WORK) {
            m_csThreadTransitionLock.Wait();

            if(m_bThreadStatus == THREAD_NOT_WORK) {
              // A stop queued for a worker that has already ended (the completion notice and a
              // user stop or model construction can each queue one) would end the new worker
              // before its command, so such stops are dropped first.
              m_csQueue.RemoveObject(csObj => ((HySEventObject)csObj).GetEventNo() == HySEventObject.CMND_STOP_SIMULATION);
              System.Threading.ThreadStart objThre = new System.Threading.ThreadStart(ThreadRun);
              Thread objt = new Thread(objThre);
              // At work from here, so a stop or initialise sent before the new thread runs is
              // queued for it, not lost or run beside it.
              m_bThreadStatus = THREAD_AT_WORK;
              objt.Start();
              return;
            }

            // The status changed while waiting for the lock, so no worker is started and the lock
            // is given back here; on the started path the new worker releases it instead.
            m_csThreadTransitionLock.Release();
          } else {
            HySLog.LogOut(HySLog.SYSTEM_DEBUG, "HySSimThreadController::ThreadStart",
                          " thread is now working!");
          }
        }

        /* Thread operation */
        protected virtual void ThreadRun() {
          m_bThreadStatus = THREAD_AT_WORK; // Start
          HySLog.LogOut(HySLog.SYSTEM_DEBUG,
                        "HySSimThreadController::ThreadRun","** start **");
          // Releasing the lock taken in ThreadStart lets waiting ThreadStart callers go on now
          // that this worker runs.
          m_csThreadTransitionLock.Release();

          bool Result = true;
          while(true) {
            /* Pull one event from the queue (wait until the event arrives) */
            HySEventObject Event = (HySEventObject)m_csQueue.PullObject();
            // The worker blocks on the queue between commands, so it stays alive across pauses
            // until a stop or a failed start ends it.
            long EventNo = Event.GetEventNo();

            /* Forced termination */
            if(EventNo == HySEventObject.CMND_STOP_SIMULATION) {
              // The simulator's Terminate runs on this thread before the loop ends and the status
              // returns to not working.
              m_csSimulator.Terminate();

              break; // end of simulation
            }

            /* Simulation initialization */
            if(EventNo == HySEventObject.CMND_INITIALIZE_SIMULATION) {

              HySSimulationDataContainer l_simdata =
              m_csSimulator.GetContainer() as HySSimulationDataContainer;
              m_csSimulator.SetSimuStartTime(l_simdata.GetStartTime());
              m_csSimulator.SetSimuGoalTime(l_simdata.GetGoalTime());
              m_csSimulator.SetSimuTime(l_simdata.GetSimuTime());
              m_csSimulator.SetSimuDeltaTime(l_simdata.GetDeltaTime());

              // After an initialise the loop waits for the next command rather than ending.
              m_csSimulator.CmdInitializeSimulation(Event);

              continue; // next command please
            }
            /* Simulation start */
            else if(EventNo == HySEventObject.CMND_START_SIMULATION) {

              HySSimulationDataContainer l_simdata =
                  m_csSimulator.GetContainer() as HySSimulationDataContainer;

              m_csSimulator.SetSimuStartTime(l_simdata.GetStartTime());
              m_csSimulator.SetSimuGoalTime(l_simdata.GetGoalTime());
              m_csSimulator.SetSimuTime(l_simdata.GetSimuTime());
              m_csSimulator.SetSimuDeltaTime(l_simdata.GetDeltaTime());

              // A start returning false ends the worker; true keeps it waiting for the next
              // command, such as a restart after a pause.
              Result = m_csSimulator.CmdStartSimulation(Event);
              if(Result == false) {
                break; // end of simulation
              }
              continue; // next command please
            }
            /* Resume simulation */
            else if(EventNo == HySEventObject.CMND_RESTART_SIMULATION) {

              // After a restart the loop continues; event numbers not handled here are pulled and
              // dropped.
              m_csSimulator.CmdRestartSimulation(Event);
            }
          }
          HySLog.LogOut(HySLog.SYSTEM_DEBUG,
                        "HySSimThreadController::ThreadRun","** end **");
          // Set last, so ExitOK and ThreadStopWatchDog see the worker as ended only after its loop
          // and log are done.
          m_bThreadStatus = THREAD_NOT_WORK; // End
        }

        /* Thread stop */
        protected virtual void ThreadStop() {
          HySLog.LogOut(HySLog.SYSTEM_DEBUG,
                        "HySSimThreadController::ThreadStop", "start");

          // A stop is queued only while a worker runs, and the worker acts on it after any
          // commands queued before it; Sleep(0) yields the rest of the time slice so the worker
          // can run.
          if(m_bThreadStatus == THREAD_AT_WORK) {
            /* If the thread is operating, stop */
            HySEventObject Event =
            new HySEventObject(HySSysEvent.OBJID_SIMULATOR,
                               HySEventObject.CMND_STOP_SIMULATION);
            m_csQueue.PushObject(Event);

            System.Threading.Thread.Sleep(0);
          }
        }

        /* Thread stop confirmation */
        protected virtual void ThreadStopWatchDog() {
          HySLog.LogOut(HySLog.SYSTEM_DEBUG,
                        "HySSimThreadController::ThreadStopWatchDog","start");

          // Polls the status every 300 ms up to 1000 times, about 300 seconds at most, returning
          // as soon as the worker has ended; after the limit it returns with the worker still
          // running.
          if(m_bThreadStatus == THREAD_AT_WORK) {
            int counter = 0;
            while(counter < 1000) {
              if(m_bThreadStatus == THREAD_NOT_WORK) {
                break;
              }
              System.Threading.Thread.Sleep(300);
              counter ++;
            }
          }
        }

        /* Notification message setting method */
        public void SetSuppMessage(HySString csMessage) {
          // Stores the text for the next model construction, completion or abend notice, which
          // sends a copy and clears it.
          m_csSndMessage.SetString(csMessage);
        }
    }

}
