// Stand-in for the host library Ixtelin.Synapse3.Model: the button list models, read with
// Newtonsoft.Json from ButtonAssignmentList.txt (a JSON array of ButtonGroup).
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Ixtelin.Synapse3.Model
{
    /// <summary>
    /// A group of buttons shown together in the button list.
    /// </summary>
    public class ButtonGroup : NotifyBase
    {
        /// <summary>
        /// Key of the function that the HyperShift layer does not offer.
        /// </summary>
        private const string hyperShiftFunctionKey = "IXTELIN HYPERSHIFT";

        private string groupName = string.Empty;
        private string groupImage = string.Empty;
        private bool isGroupVisible = true;
        private ObservableCollection<ButtonModel> buttonList = new ObservableCollection<ButtonModel>();

        public string GroupName
        {
            get
            {
                return groupName;
            }

            set
            {
                Set(ref groupName, value);
            }
        }

        /// <summary>
        /// Pack URI of the group's picture.
        /// </summary>
        public string GroupImage
        {
            get
            {
                return groupImage;
            }

            set
            {
                Set(ref groupImage, value);
            }
        }

        public bool IsGroupVisible
        {
            get
            {
                return isGroupVisible;
            }

            set
            {
                Set(ref isGroupVisible, value);
            }
        }

        public ObservableCollection<ButtonModel> ButtonList
        {
            get
            {
                return buttonList;
            }

            set
            {
                Set(ref buttonList, value);
            }
        }

        /// <summary>
        /// Hides, on every button of the groups, the functions the HyperShift layer does not offer
        /// (the HyperShift function itself).
        /// </summary>
        public static void HideFunction(ObservableCollection<ButtonGroup> groups)
        {
            foreach (ButtonGroup objGroup in groups)
            {
                foreach (ButtonModel objButton in objGroup.ButtonList)
                {
                    foreach (AssignmentFunctions objFunction in objButton.FunctionList)
                    {
                        if (objFunction.FunctionKey == hyperShiftFunctionKey)
                        {
                            objFunction.IsVisible = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// One button: its key, its current assignment and the functions it can take.
    /// </summary>
    public class ButtonModel : NotifyBase
    {
        private string buttonKey = string.Empty;
        private string assignment = string.Empty;
        private string assignmentValue = string.Empty;
        private string defaultValue = string.Empty;
        private ObservableCollection<AssignmentFunctions> functionList = new ObservableCollection<AssignmentFunctions>();
        private IBaseModel buttonAssignmentModel;
        private TurboModeModel turboModeMouse = new TurboModeModel();
        private TurboModeModel turboModeKeyboard = new TurboModeModel();
        private bool isMapped;
        private bool isFocused;
        private bool isMacro;
        private bool isInvalidForOBM;
        private bool isInterDeviceNotConnected;
        private bool isDisabled;

        public string ButtonKey
        {
            get
            {
                return buttonKey;
            }

            set
            {
                Set(ref buttonKey, value);
            }
        }

        /// <summary>
        /// The assignment type text.
        /// </summary>
        public string Assignment
        {
            get
            {
                return assignment;
            }

            set
            {
                Set(ref assignment, value);
            }
        }

        /// <summary>
        /// The assignment value text.
        /// </summary>
        public string AssignmentValue
        {
            get
            {
                return assignmentValue;
            }

            set
            {
                Set(ref assignmentValue, value);
            }
        }

        /// <summary>
        /// The text of the button's factory action.
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return defaultValue;
            }

            set
            {
                Set(ref defaultValue, value);
            }
        }

        public ObservableCollection<AssignmentFunctions> FunctionList
        {
            get
            {
                return functionList;
            }

            set
            {
                Set(ref functionList, value);
            }
        }

        /// <summary>
        /// The model of the saved assignment; not part of the data file.
        /// </summary>
        [JsonIgnore]
        public IBaseModel ButtonAssignmentModel
        {
            get
            {
                return buttonAssignmentModel;
            }

            set
            {
                Set(ref buttonAssignmentModel, value);
            }
        }

        public TurboModeModel TurboModeMouse
        {
            get
            {
                return turboModeMouse;
            }

            set
            {
                Set(ref turboModeMouse, value);
            }
        }

        public TurboModeModel TurboModeKeyboard
        {
            get
            {
                return turboModeKeyboard;
            }

            set
            {
                Set(ref turboModeKeyboard, value);
            }
        }

        public bool IsMapped
        {
            get
            {
                return isMapped;
            }

            set
            {
                Set(ref isMapped, value);
            }
        }

        public bool IsFocused
        {
            get
            {
                return isFocused;
            }

            set
            {
                Set(ref isFocused, value);
            }
        }

        public bool IsMacro
        {
            get
            {
                return isMacro;
            }

            set
            {
                Set(ref isMacro, value);
            }
        }

        public bool IsInvalidForOBM
        {
            get
            {
                return isInvalidForOBM;
            }

            set
            {
                Set(ref isInvalidForOBM, value);
            }
        }

        public bool IsInterDeviceNotConnected
        {
            get
            {
                return isInterDeviceNotConnected;
            }

            set
            {
                Set(ref isInterDeviceNotConnected, value);
            }
        }

        public bool IsDisabled
        {
            get
            {
                return isDisabled;
            }

            set
            {
                Set(ref isDisabled, value);
            }
        }
    }

    /// <summary>
    /// A function a button can be assigned to (DEFAULT, MOUSE FUNCTION, MACRO, ...).
    /// </summary>
    public class AssignmentFunctions : NotifyBase
    {
        private string functionKey = string.Empty;
        private string functionName = string.Empty;
        private bool isSelected;
        private bool isVisible = true;

        /// <summary>
        /// Fixed key of the function, e.g. "MOUSE FUNCTION".
        /// </summary>
        public string FunctionKey
        {
            get
            {
                return functionKey;
            }

            set
            {
                Set(ref functionKey, value);
            }
        }

        /// <summary>
        /// Shown name of the function.
        /// </summary>
        public string FunctionName
        {
            get
            {
                return functionName;
            }

            set
            {
                Set(ref functionName, value);
            }
        }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                Set(ref isSelected, value);
            }
        }

        /// <summary>
        /// False for a function the list does not show.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return isVisible;
            }

            set
            {
                Set(ref isVisible, value);
            }
        }
    }

    /// <summary>
    /// Turbo settings of a button or an assignment.
    /// </summary>
    public class TurboModeModel : NotifyBase
    {
        private bool isEnabled;
        private int turboSpeed;

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }

            set
            {
                Set(ref isEnabled, value);
            }
        }

        /// <summary>
        /// Key presses per second.
        /// </summary>
        public int TurboSpeed
        {
            get
            {
                return turboSpeed;
            }

            set
            {
                Set(ref turboSpeed, value);
            }
        }

        /// <summary>
        /// A new model with the same values, or null for null.
        /// </summary>
        internal static TurboModeModel CopyOf(TurboModeModel turbo)
        {
            return turbo == null ? null : new TurboModeModel { IsEnabled = turbo.IsEnabled, TurboSpeed = turbo.TurboSpeed };
        }

        /// <summary>
        /// True when both hold the same values (or both are null).
        /// </summary>
        internal static bool SameValues(TurboModeModel first, TurboModeModel second)
        {
            return first == second || (first != null && second != null && first.IsEnabled == second.IsEnabled && first.TurboSpeed == second.TurboSpeed);
        }
    }
}
