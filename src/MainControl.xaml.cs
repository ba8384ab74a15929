/*
 * Hosts a WPF user control for a mouse device plugin: it builds the mouse view model, service
 * clients and views, then loads device data on background workers and pushes the results into the
 * bound UI. InitializePlugin sets up a fresh Unity container, subscribes to device, language and
 * theme events, and starts the customize worker. That worker loads profiles, light packs and
 * mappings, then updates key status on the UI thread. Its completion starts the performance and
 * calibration workers. A second constructor instead loads profile and macro data in the background
 * for macro use. Language, theme and plugged-device changes all re-run key status loading and
 * assignment binding on the top view control.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CalibrationControlVM;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.Logging;
using Contract.Common;
using Contract.DefaultMappingsLib;
using Contract.MappingsLib;
using Contract.SwapMouseButtonsLib;
using Unity;
using Ixtelin.Synapse3.CalibrationControl.Orca5;
using Ixtelin.Synapse3.Mouse;
using Ixtelin.Synapse3.Advanced.ViewModel;
using System.ComponentModel;
using Contract.LightingEffectsLib;
using Gma.System.MouseKeyHook;
using Application = System.Windows.Application;
using Synapse3.Macros.Common.Utilities;
using System.Timers;
using System.Threading.Tasks;
using System.Windows.Documents;

namespace Ixtelin.Mouse.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        // 1 back, 2 forward
        private int isBackForward;

        private bool isMouseUp;
        private bool isMouseDown;
        private ushort scanCode, virtualKey;
        private ExtendedKey extendedKey;
        private Modifier modifier;
        private string originalCombination;
        private bool isFromRemap;
        private bool isCancelRemap;
        private bool selectedTabIndexInitialized;
        private bool isAnimationOnGoing;
        /// <summary>
        /// Created fresh by InitializePlugin and filled by ContainerLoader.Init; InitializeViews
        /// resolves the calibration view and view model from it, so the container must be loaded
        /// before views are built.
        /// </summary>
        private UnityContainer container;
        private ContainerLoader containerLoader;
        private bool bCustomizeTab = false;
        private bool bPerformanceTab = false;
        private bool bLightingTab = false;
        private BrushConverter converter;
        private UserNavigationHistory objUserNavigationHistory;
        private Contract.Common.Profile objCurrentSelectedProfile;
        /// <summary>
        /// Compared against oldButtonActionBaseModel by CheckForDirtyChange to decide whether a
        /// button assignment has pending edits.
        /// </summary>
        private IBaseModel getSetObjIBaseModel;
        private IBaseModel oldButtonActionBaseModel;
        private DeviceEventsClient dec;
        /// <summary>
        /// Emptied by InitializePlugin and later replaced on the customize worker thread by the
        /// synchronous light pack load.
        /// </summary>
        private List<LightingEffects> objLightPacks;
        private ProfileControllerClient objProfileControllerClient;
        private MappingClient objMappingClient;
        /// <summary>
        /// Starts as an empty Mappings and is replaced with the list fetched for the current device
        /// handle, by LoadMappings or by the macro loading worker.
        /// </summary>
        private Mappings objKeyMappingList;
        private MacroClient objMacroClient;
        private IKeyboardMouseEvents globalHook;
        private DefaultMappings _defaultMappings;
        private DefaultMappingClient _defaultMappingsClient;
        private KeyHelper _keyHelper;

        private string pressedKeyName = string.Empty;

        private TurboModeModel objLocalMouseModel;
        private TurboModeModel objLocalKeyboardModel;
        private OnBoardMemClient objOnBoardMemClient;
        private SwapMouseButtonsClient _swapMouseButtonsClient;
        private KeyboardKeysClient _keyLib;
        private List<Contract.Common.Profile> objProfileList = new List<Contract.Common.Profile>();
        /// <summary>
        /// Customize-tab worker, started at the end of InitializePlugin. Cancellation is enabled so
        /// that the CancellationPending checks in Worker_DoWork can stop early and report e.Cancel.
        /// </summary>
        private readonly System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker { WorkerSupportsCancellation = true };
        /// <summary>
        /// Performance-tab worker, started only from Worker_RunWorkerCompleted after the customize
        /// worker finishes without cancellation.
        /// </summary>
        private readonly System.ComponentModel.BackgroundWorker workerPerformance = new System.ComponentModel.BackgroundWorker { WorkerSupportsCancellation = true };
        /// <summary>
        /// Calibration-tab worker, started at the same point as the performance worker and run
        /// alongside it.
        /// </summary>
        private readonly System.ComponentModel.BackgroundWorker workerCalibration = new System.ComponentModel.BackgroundWorker { WorkerSupportsCancellation = true };
        private MouseVM objMouseVM;
        private MouseTopViewControl objMouseTopViewControl;
        /// <summary>
        /// Pack URI pointing into the CommonResources assembly.
        /// </summary>
        private const String topViewImage = "pack://application:,,,/Ixtelin.Synapse3.CommonResources;component/Images/Mouse_normal_top_view.png";

        private string btnGroupListJson = null;
        private LightingEffectsClient effectsClient;
        private bool _isLoading;
        /// <summary>
        /// Reset to null both by the macro constructor and by InitializePlugin, so no button
        /// selection carries over into a new session.
        /// </summary>
        private Ixtelin.Synapse3.Model.ButtonModel lastSelectedButtonModel;
        private KeyboardFunctionCommon _keyboardFunctionCommon;
        private System.Timers.Timer _timer;
        private bool isFromTabItemClick;

        public bool IsFirstRun { get; set; }

        public string SelectedGrid
        {
            set
            {
            }
        }

        /// <summary>
        /// Exposes the top view control as the customize view. The single-argument constructor does
        /// not create that control, so this returns null until InitializePlugin or the macro
        /// constructor has run.
        /// </summary>
        public ICustomizeView GetCustomizeView
        {
            get
            {
                return objMouseTopViewControl;
            }
        }

        /// <summary>
        /// Only wires the Loaded and Unloaded handlers and the three workers' handlers. The
        /// clients, view model and views are created later by InitializePlugin, which must run
        /// before any worker starts.
        /// </summary>
        public MainControl(Unity.IUnityContainer container)
        {
            this.InitializeComponent();
            this.Loaded += MainControl_Loaded;
            this.Unloaded += MainControl_Unloaded;

            worker.DoWork += Worker_DoWork;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;

            //worker thread for performance tab , mouse sensitivity and polling pannel
            workerPerformance.DoWork += WorkerPerformance_DoWork;
            workerPerformance.RunWorkerCompleted += WorkerPerformance_RunWorkerCompleted;

            //worker thread for calibration tab
            workerCalibration.DoWork += WorkerCalibration_DoWork;
            workerCalibration.RunWorkerCompleted += WorkerCalibration_RunWorkerCompleted;
        }

        #region Constructor
        /// <summary>
        /// Macro-oriented construction: builds the view model, its DataContext and the service
        /// clients, loads button groups, then fetches profile, mapping and handedness data on a
        /// background worker.
        /// </summary>
        public MainControl(Unity.IUnityContainer container, string forMacro)
        {
            // The two delegates let the keyboard helper switch the cancel and save buttons on and
            // off.
            _keyboardFunctionCommon = new KeyboardFunctionCommon(EnableCancelSaveButton, DisableCancelSaveButton);
            lastSelectedButtonModel = null;
            objMouseVM = new MouseVM(this, memoryIcon, container);
            // PlugedDevices_CollectionChanged casts DataContext back to MouseVM, so it must be
            // this view model.
            DataContext = objMouseVM;

            objProfileControllerClient = new ProfileControllerClient();
            objMouseTopViewControl = new MouseTopViewControl();
            objMappingClient = new MappingClient();
            objKeyMappingList = new Mappings();

            objMacroClient = new MacroClient();

            objLocalMouseModel = new TurboModeModel();
            objLocalKeyboardModel = new TurboModeModel();
            _swapMouseButtonsClient = new SwapMouseButtonsClient();
            _keyLib = new KeyboardKeysClient();
            _keyHelper = new KeyHelper();
            _defaultMappingsClient = new DefaultMappingClient();

            LoadButtonGroups();

            //Worker Thread to load all profile macro
            var macroWorker = new System.ComponentModel.BackgroundWorker();
            macroWorker.DoWork += Worker_LoadMacroData;
            macroWorker.RunWorkerCompleted += Worker_MacroDataLoaded;
            macroWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Raised whether DoWork finished normally, returned early with no selected profile, or
        /// logged an exception, so listeners are always told the load ended.
        /// </summary>
        private void Worker_MacroDataLoaded(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            UtilityFunctions.RaiseMacroDataLoadedEvent();
        }

        /// <summary>
        /// Rebinds assignments at most once per collection change. For an Add, it looks for any
        /// button flagged IsInterDeviceNotConnected. For any other action, it looks for any button
        /// assigned an InterdeviceModel. The first match triggers the rebind and returns. For
        /// example, two flagged buttons still cause one rebind.
        /// </summary>
        private void PlugedDevices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (ButtonGroup b in ((MouseVM)this.DataContext).GetMouse.SelectedProfile.GetSetButtonGroup)
                {
                    foreach (Ixtelin.Synapse3.Model.ButtonModel m in b.ButtonList)
                    {
                        if (m.IsInterDeviceNotConnected)
                        {
                            LoadKeysStatus(objMouseVM.GetMouse.SelectedProfile.IsDualMode);
                            objMouseTopViewControl.AssignmentBinding();
                            return;
                        }
                    }
                }
            }
            else
            {
                foreach (ButtonGroup b in ((MouseVM)this.DataContext).GetMouse.SelectedProfile.GetSetButtonGroup)
                {
                    foreach (Ixtelin.Synapse3.Model.ButtonModel m in b.ButtonList)
                    {
                        if (m.ButtonAssignmentModel is Ixtelin.Synapse3.Model.InterdeviceModel)
                        {
                            LoadKeysStatus(objMouseVM.GetMouse.SelectedProfile.IsDualMode);
                            objMouseTopViewControl.AssignmentBinding();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the macro worker's thread. Profiles are loaded first, then the active profile is
        /// recorded and device-handle lookups fill the mappings and handedness. Exceptions are
        /// logged and swallowed, so the completed event still fires.
        /// </summary>
        private void Worker_LoadMacroData(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // need to load this early as to be able to show invalid animation in macro data grid
                LoadProfiles();

                // With no selected profile, nothing further is loaded; only the completion event
                // follows.
                if (objMouseVM.GetMouse.SelectedProfile == null)
                {
                    return;
                }
                ApplicationSetting._instance.ActiveProfile = objMouseVM.GetMouse.SelectedProfile.DeviceProfile;
                
                // Started without waiting, so default mappings load concurrently with the mapping
                // and swap lookups below.
                Task.Run(() => SetDefaultMappings());
                objKeyMappingList = objMappingClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
                Contract.SwapMouseButtonsLib.SwapMouseButtons objSwapMouseButtons = _swapMouseButtonsClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
                // When no swap record exists for the device, IsRightHanded keeps its current
                // value.
                if (objSwapMouseButtons != null)
                {
                    objMouseVM.GetMouse.IsRightHanded = objSwapMouseButtons.RightHandedMouse;
                }
            }
            catch (Exception exception)
            {
                RzLogger.WriteLine("exception:" + exception);
            }
        }

        #endregion  Constructor


        #region Language Changed

        /// <summary>
        /// Refreshes language-dependent text: key status and assignment binding first, then the
        /// current and previous assignment models, the drag-here hint, and the on-board memory
        /// profile names.
        /// </summary>
        private void UtilityFunctions_LanguageChanged()
        {
            // The old model is translated only when it is set, and as a DefaultModel only when it
            // is one.
            LoadKeysStatus(objMouseVM.GetMouse.SelectedProfile.IsDualMode);
            objMouseTopViewControl.AssignmentBinding();

            if (GetSetObjIBaseModel != null)
            {
                // This is an exact type test. A subclass of DefaultModel has a different runtime
                // type, so it takes this branch and gets the parameterless UpdateTranslations.
                if (GetSetObjIBaseModel.GetType() != typeof(DefaultModel))
                {
                    GetSetObjIBaseModel.UpdateTranslations();
                    oldButtonActionBaseModel?.UpdateTranslations();
                }
                else if (GetSetObjIBaseModel is DefaultModel)
                {
                    String buttonAssignmentName = ((MouseVM)this.DataContext).GetMouse.ButtonActionName;
                    (GetSetObjIBaseModel as DefaultModel).UpdateTranslations(buttonAssignmentName);
                    (oldButtonActionBaseModel as DefaultModel)?.UpdateTranslations(buttonAssignmentName);
                }
            }
            objMouseVM.AddDragHereText();

            // The slot with Index 0 is skipped. Every other slot's profile has its translations
            // refreshed.
            foreach (MouseOnBoardMemory m in objMouseVM.GetMouse.MouseOnBoardMemoryList)
            {
                if (m.Index != 0)
                {
                    m.Profile.UpdateTranslations();
                }
            }
        }
        #endregion  Language Changed

        #region InitializePlugin
        /// <summary>
        /// Order matters here. The container is loaded before InitializeViews resolves from it, and
        /// the view model exists before DataContext and the views use it. LoadValue runs inside a
        /// try block, so a failure is logged with the device name rather than aborting setup. The
        /// customize worker starts last.
        /// </summary>
        public void InitializePlugin()
        {
            _keyboardFunctionCommon = new KeyboardFunctionCommon(EnableCancelSaveButton, DisableCancelSaveButton);
            _isLoading = true;

            container = new UnityContainer();
            //initialization
            this.containerLoader = new ContainerLoader(container);
            this.containerLoader.Init();
            
            this.selectedTabIndexInitialized = false;

            // These shared static lists are cleared so that entries from an earlier initialization
            // are not read in this session.
            UtilityFunctions.OBMProcessingProfilesIds.Clear();
            UtilityFunctions.OBMErrorsInfoList.Clear();
            // -1 matches neither 1 (back) nor 2 (forward).
            this.isBackForward = -1;
            this.isMouseUp = false;
            this.isMouseDown = false;
            lastSelectedButtonModel = null;
            objLightPacks = new List<Contract.LightingEffectsLib.LightingEffects>();
            objMouseVM = new MouseVM(this, memoryIcon, container);
            // Singleton event source; the handlers below react to profile, on-board memory, DPI
            // and mapping changes reported for the device.
            dec = DeviceEventsClient.getInstance();
            dec.OnProfileChanged += Dec_OnProfileChanged;
            dec.OnEventResetOnboardMemChanged += Dec_OnEventResetOnboardMemChanged;
            dec.OnEventLoadingOnboardMemCompleted += Dec_OnEventLoadingOnboardMemCompleted;
            dec.OnEventOBMImportProfileCompleted += Dec_OnEventOBMImportProfileCompleted;
            dec.OnEventSetProfileChanged += Dec_OnEventSetProfileChanged;
            dec.OnEventRenameProfileChanged += Dec_OnEventRenameProfileChanged;
            dec.OnEventDeleteProfileChanged += Dec_OnEventDeleteProfileChanged;
            dec.OnEventAddProfileChanged += Dec_OnEventAddProfileChanged;
            dec.OnEventSetDpiStagesChanged += Dec_OnEventSetDpiStagesChanged;
            dec.OnEventSetDpiChanged += Dec_OnEventSetDpiChanged;
            dec.OnEventSetMappingsChanged += Dec_OnEventSetMappingsChanged;
            this.DataContext = objMouseVM;


            converter = new BrushConverter();

            objUserNavigationHistory = UserNavigationHistory.GetInstance();            
            objProfileControllerClient = new ProfileControllerClient();
            objMouseTopViewControl = new MouseTopViewControl();
            objMappingClient = new MappingClient();
            objKeyMappingList = new Mappings();

            objMacroClient = new MacroClient();
            
            this.isFromRemap = false;
            objLocalMouseModel = new TurboModeModel();
            objLocalKeyboardModel = new TurboModeModel();
            objOnBoardMemClient = new OnBoardMemClient();
            _swapMouseButtonsClient = new SwapMouseButtonsClient();
            _keyLib = new KeyboardKeysClient();
            _keyHelper = new KeyHelper();
            _defaultMappingsClient = new DefaultMappingClient();
            effectsClient = new LightingEffectsClient();
            LoadButtonGroups();
            // The top view control is shown in the plugin area and bound to the same view model as
            // this control.
            PluginViewContent.Content = objMouseTopViewControl;
            objMouseTopViewControl.DataContext = objMouseVM;

            // Must follow container loading and view model creation, since both are used to build
            // the calibration view.
            InitializeViews();

            try
            {
                LoadValue();
                UtilityFunctions.FindElementByName<Grid>(Application.Current.MainWindow, "bottomProductCover").Margin = new Thickness(0, 0, 0, 0);
            }
            catch (Exception ex)
            {
                Ixtelin.Synapse3.Logging.RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + ex.ToString());
            }
            UtilityFunctions.runAnimationForDpiStages += UtilityFunctions_runAnimationForDpiStages;
            UtilityFunctions.runAnimationForDpi     += UtilityFunctions_runAnimationForDpi;
            // Reacts to any property change while UpdateBindings is true, then resets the flag. If
            // that reset raises PropertyChanged again, the handler sees false and does nothing
            // more.
            objMouseVM.PropertyChanged += (sender, e) => {
                if (((MouseVM)sender).UpdateBindings == true)
                {
                    // Equivalent to passing IsDualMode straight to LoadKeysStatus.
                    if (objMouseVM.GetMouse.SelectedProfile.IsDualMode)
                    {
                        LoadKeysStatus(true);
                    }
                    else
                    {
                        LoadKeysStatus(false);
                    }
                    objMouseTopViewControl.AssignmentBinding();
                    objMouseVM.UpdateBindings = false;
                }
            };

            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChanged;
            UtilityFunctions.ThemeChange += UtilityFunctions_ThemeChange;

            // Both busy indicators are shown now. The customize one is hidden in
            // Worker_RunWorkerCompleted, and the performance one is collapsed when the performance
            // worker completes.
            worker.RunWorkerAsync();
            customizeTabBusyAnimation.Visibility = Visibility.Visible;
            performanceTabBusyAnimation.Visibility = Visibility.Visible;

            // The registered callback reports true only when the user answers Cancel in the save
            // prompt for pending assignment edits.
            UtilityFunctions.SetCurrentPluginCallBack(CallBackType.DirtyChange, (func) => { return CheckForDirtyChange(); });
        }

        /// <summary>
        /// Resolves the calibration view and its view model, passing the current device as the
        /// "deviceInfo" constructor argument. It then hosts the view and calls OnLoad through a
        /// cast to BaseCalibrationViewModel; that cast throws if the resolved model is a different
        /// type.
        /// </summary>
        private void InitializeViews()
        {
            Orca5CalibrationView control = container.Resolve<Orca5CalibrationView>();
            objMouseVM.CalibrationViewModel = container.Resolve<Ixtelin.Synapse3.CalibrationControlVM.Orca5.Orca5CalibrationViewModel>(new Unity.Resolution.ParameterOverride("deviceInfo", ApplicationSetting.GetApplicationSettingInstance().CurrentDevice));
            control.DataContext = objMouseVM.CalibrationViewModel;
            CalibrationControl.Content = control;
            ((BaseCalibrationViewModel)objMouseVM.CalibrationViewModel).OnLoad();
        }

        /// <summary>
        /// Returns false when the assignment is unchanged. When it has changed, the save prompt is
        /// shown, and only a "Cancel" result gives true; any other answer gives false.
        /// </summary>
        private bool CheckForDirtyChange()
        {
            bool isChangesMade = false;

            if (ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(getSetObjIBaseModel, oldButtonActionBaseModel))
            {
                if (ShowSaveRemappedWindow() == "Cancel")
                {
                    isChangesMade = true;
                }
                else
                {
                    isChangesMade = false;
                }
            }

            return isChangesMade;
        }

        private void WorkerCalibration_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("calibration worker thread completed");
        }

        /// <summary>
        /// Only logs and honours cancellation; it loads no data.
        /// </summary>
        private void WorkerCalibration_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("calibration worker thread started");

            if (workerCalibration.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// UI-bound work (event subscriptions and the polling DataContext) runs through
        /// Dispatcher.Invoke. A return inside that delegate exits only the delegate, so the
        /// sensitivity and polling loads below still run unless cancellation is pending.
        /// </summary>
        private void WorkerPerformance_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("performance worker thread started");

            this.Dispatcher.Invoke(() =>
            {
                if (workerPerformance.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                objMouseVM.GetMouse.PropertyChanged += GetMouse_PropertyChanged;
                objMouseTopViewControl.CheckDirtyChanges += ObjMouseTopViewControl_CheckDirtyChanges;

                if (objMouseVM.GetMouse.SelectedProfile == null)
                {
                    return;
                }
                PollingControl.DataContext = objMouseVM.GetMouse.SelectedProfile.GetSensitivityPollingRate;
            });

            if (workerPerformance.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // Runs on the worker thread, between two cancellation checks.
            objMouseVM.LoadNewMouseSensitivityStage();

            if (workerPerformance.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            //Need to load sensitivity stages first to trigger On Board memory info
            PollingControl.LoadPollingRateList();
        }

        /// <summary>
        /// Runs after the customize worker. It hides that worker's busy indicator, stops if the run
        /// was cancelled, rebinds assignments, then starts the performance and calibration workers.
        /// Any exception, including RunWorkerAsync on a worker that is already busy, is logged.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                customizeTabBusyAnimation.Visibility = Visibility.Hidden;

                if (e.Cancelled)
                {
                    return;
                }
                //Update Mapping
                objMouseTopViewControl.AssignmentBinding();

                RzLogger.UIPerformanceTimeLog("Customize worker thread completed");

                if (e.Cancelled)
                {
                    return;
                }
                // These two start only after customize data is loaded, and they run concurrently
                // with each other.
                workerPerformance.RunWorkerAsync();
                workerCalibration.RunWorkerAsync();
            }
            catch (Exception exp)
            {
                RzLogger.WriteLine("Exception:" + exp);
            }
        }
        
        private void WorkerPerformance_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("performance worker thread completed");
            performanceTabBusyAnimation.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Customize loading on the worker thread. It loads profiles, marks the brightness
        /// animation, records the active profile and loads light packs. It then starts default
        /// mappings without waiting, fetches mappings, and finally updates handedness, key status
        /// and on-board memory slots on the UI thread.
        /// </summary>
        private void Worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                RzLogger.UIPerformanceTimeLog("Customize worker thread started");

                LoadProfiles();
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                if (objMouseVM.GetMouse.SelectedProfile == null)
                {
                    return;
                }
                objMouseVM.GetMouse.SelectedProfile.GetBrightness.IsAnimation = true;

                if (objMouseVM.GetMouse.SelectedProfile == null)
                {
                    return;
                }
                ApplicationSetting._instance.ActiveProfile = objMouseVM.GetMouse.SelectedProfile.DeviceProfile;
                // A synchronous load; it blocks only this worker thread.
                objLightPacks = effectsClient.LoadLightPacsSync();


                // Not awaited, so LoadMappings may run before the default mappings are set.
                Task.Run(async () => { await SetDefaultMappings(); });                
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                LoadMappings();
                // Invoke blocks until the UI thread has run these updates, so the worker completes
                // only after key status and memory slots are current, ready for the rebind in the
                // completed handler.
                this.Dispatcher.Invoke(() =>
                {
                    SetIsRightHanded();
                    LoadKeysStatus(objMouseVM.GetMouse.SelectedProfile.IsDualMode);
                    objMouseVM.UpdateOnBoardMemorySlotsInfo();
                });
            }
            catch (Exception exp)
            {
                RzLogger.WriteLine("Exception:" + exp);
            }
        }

        private void LoadMappings()
        {
            objKeyMappingList = objMappingClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
        }
        #endregion  InitializePlugin

        /// <summary>
        /// Rebinds assignments so their visuals are rebuilt under the new theme.
        /// </summary>
        private void UtilityFunctions_ThemeChange(SynapseUiTheme obj)
        {
            objMouseTopViewControl.AssignmentBinding();
        }

        #region keyboard shortcut disable/enable

        /// <summary>
        /// Win32 call returning the handle of the window that currently has keyboard focus.
        /// </summary>
        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// Win32 call returning the creating thread id and, through processId, the owning process
        /// id of a window handle.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);

        #endregion
    }
}
