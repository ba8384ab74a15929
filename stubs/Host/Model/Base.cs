// Stand-in for the host library Ixtelin.Synapse3.Model: the base of the models and the entries of
// their choice lists.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Ixtelin.Synapse3.Model
{
    /// <summary>
    /// A button assignment model: it raises PropertyChanged, copies itself and compares values.
    /// </summary>
    public interface IBaseModel : INotifyPropertyChanged
    {
        /// <summary>
        /// A new model of the same runtime type holding the same values.
        /// </summary>
        IBaseModel Copy();

        /// <summary>
        /// True when the other model has the same runtime type and the same values.
        /// </summary>
        bool Compare(IBaseModel other);

        /// <summary>
        /// Reads the model's texts again from the string resources.
        /// </summary>
        void UpdateTranslations();
    }

    /// <summary>
    /// Keeps values and raises PropertyChanged for the models.
    /// </summary>
    public abstract class NotifyBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores the value and raises PropertyChanged when it differs: by value for value types,
        /// by reference otherwise (so a profile with the same id is still stored).
        /// </summary>
        protected void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            bool isChanged = typeof(T).IsValueType ? !EqualityComparer<T>.Default.Equals(field, value) : !ReferenceEquals(field, value);
            field = value;
            if (isChanged)
            {
                OnPropertyChanged(propertyName);
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A field by field copy of this object with no PropertyChanged listeners.
        /// </summary>
        protected object CloneWithoutListeners()
        {
            NotifyBase objCopy = (NotifyBase)MemberwiseClone();
            objCopy.PropertyChanged = null;
            return objCopy;
        }

        /// <summary>
        /// The text of a string resource, or null when there is none.
        /// </summary>
        protected static string TryLocalize(string key)
        {
            return key == null ? null : Application.Current?.TryFindResource(key) as string;
        }

        /// <summary>
        /// The text of a string resource, or the key itself when there is none.
        /// </summary>
        protected static string Localize(string key)
        {
            return TryLocalize(key) ?? key;
        }
    }

    /// <summary>
    /// Base of the assignment models. Copy() copies every value (the parts a model must not share
    /// are copied by CopyParts); Compare() is true for the same runtime type with the same values.
    /// </summary>
    public abstract class ModelBase : NotifyBase, IBaseModel
    {
        public IBaseModel Copy()
        {
            ModelBase objCopy = (ModelBase)CloneWithoutListeners();
            objCopy.CopyParts();
            return objCopy;
        }

        public bool Compare(IBaseModel other)
        {
            return other != null && other.GetType() == GetType() && HasSameValues(other);
        }

        public virtual void UpdateTranslations()
        {
        }

        /// <summary>
        /// Runs on a fresh copy: replaces the lists and parts it must not share.
        /// </summary>
        protected virtual void CopyParts()
        {
        }

        /// <summary>
        /// Compares the values of a model of the same runtime type.
        /// </summary>
        protected virtual bool HasSameValues(IBaseModel other)
        {
            return true;
        }

        /// <summary>
        /// True when both entries hold the same text (or both are null).
        /// </summary>
        protected static bool SameText(LocalizedItem first, LocalizedItem second)
        {
            return first?.Text == second?.Text;
        }

        /// <summary>
        /// A new list of the same items, or null for null.
        /// </summary>
        protected static List<T> CopyList<T>(List<T> items)
        {
            return items == null ? null : new List<T>(items);
        }

        /// <summary>
        /// A new collection of the same items, or null for null.
        /// </summary>
        protected static ObservableCollection<T> CopyList<T>(ObservableCollection<T> items)
        {
            return items == null ? null : new ObservableCollection<T>(items);
        }

        /// <summary>
        /// Copies of the entries; the selected entry becomes the copy at its place, or its own copy
        /// when it is not in the list.
        /// </summary>
        protected static List<T> CopyItems<T>(IList<T> items, ref T selected) where T : LocalizedItem
        {
            List<T> objCopies = items?.Select(i => (T)i.CloneItem()).ToList();
            int index = items?.IndexOf(selected) ?? -1;
            selected = index >= 0 ? objCopies[index] : (T)selected?.CloneItem();
            return objCopies;
        }

        /// <summary>
        /// Reads the texts of the entries and of the selected entry again.
        /// </summary>
        protected static void UpdateItems(IEnumerable<LocalizedItem> items, LocalizedItem selected)
        {
            foreach (LocalizedItem objItem in (items ?? Enumerable.Empty<LocalizedItem>()).Concat(new[] { selected }).Where(i => i != null).Distinct())
            {
                objItem.UpdateTranslation();
            }
        }
    }

    /// <summary>
    /// An assignment model whose value is one entry of a choice list made from enum values (the
    /// first entry at first). Derived models name the list and the entry (properties over choices
    /// and selected); Copy() copies the entries, Compare() compares the chosen entries' texts.
    /// </summary>
    public abstract class ChoiceModel<T> : ModelBase where T : LocalizedItem, new()
    {
        protected List<T> choices;
        protected T selected;

        protected ChoiceModel(params (int Id, System.Enum Value)[] entries)
        {
            choices = LocalizedItem.Create<T>(entries);
            selected = choices[0];
        }

        public override void UpdateTranslations()
        {
            UpdateItems(choices, selected);
        }

        protected override void CopyParts()
        {
            choices = CopyItems(choices, ref selected);
        }

        protected override bool HasSameValues(IBaseModel other)
        {
            return SameText(selected, ((ChoiceModel<T>)other).selected);
        }
    }

    /// <summary>
    /// An entry of a choice list. Its text is read from the string resources by ResourceKey.
    /// </summary>
    public abstract class LocalizedItem : NotifyBase
    {
        private int id;
        private string text;

        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                Set(ref id, value);
            }
        }

        /// <summary>
        /// The string resource key of the text; null for an entry made with a fixed text.
        /// </summary>
        public string ResourceKey { get; set; }

        internal string Text
        {
            get
            {
                return text;
            }

            set
            {
                text = value;
                // The text is shown under the subclass's own property name.
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Reads the text again from the string resources.
        /// </summary>
        public void UpdateTranslation()
        {
            if (ResourceKey != null)
            {
                Text = Localize(ResourceKey);
            }
        }

        /// <summary>
        /// A copy of this entry with no PropertyChanged listeners.
        /// </summary>
        internal LocalizedItem CloneItem()
        {
            return (LocalizedItem)CloneWithoutListeners();
        }

        /// <summary>
        /// A list of entries, one per id and resource key.
        /// </summary>
        internal static List<T> Create<T>(params (int Id, string Key)[] entries) where T : LocalizedItem, new()
        {
            return entries.Select(e => new T { Id = e.Id, ResourceKey = e.Key, Text = Localize(e.Key) }).ToList();
        }

        /// <summary>
        /// A list of entries, one per id and enum value, each with the text GetLocalizedValue gives
        /// the value (the text the save path compares) under the same resource key.
        /// </summary>
        internal static List<T> Create<T>(params (int Id, System.Enum Value)[] entries) where T : LocalizedItem, new()
        {
            return Create<T>(entries.Select(e => (e.Id, e.Value.GetType().Name + "_" + System.Convert.ToInt32(e.Value))).ToArray());
        }
    }

    /// <summary>
    /// A mouse or multimedia function.
    /// </summary>
    public class FunctionItem : LocalizedItem
    {
        public string Function
        {
            get
            {
                return Text;
            }

            set
            {
                Text = value;
            }
        }
    }

    /// <summary>
    /// A sensitivity type.
    /// </summary>
    public class SensitivityTypeItem : LocalizedItem
    {
        public int TypeId
        {
            get
            {
                return Id;
            }

            set
            {
                Id = value;
            }
        }

        public string Type
        {
            get
            {
                return Text;
            }

            set
            {
                Text = value;
            }
        }
    }

    /// <summary>
    /// A Windows 8 charm.
    /// </summary>
    public class CharmItem : LocalizedItem
    {
        public string Name
        {
            get
            {
                return Text;
            }

            set
            {
                Text = value;
            }
        }
    }

    /// <summary>
    /// A Windows shortcut.
    /// </summary>
    public class ShortcutItem : LocalizedItem
    {
        public string Shourtcut
        {
            get
            {
                return Text;
            }

            set
            {
                Text = value;
            }
        }
    }

    /// <summary>
    /// A macro playback option.
    /// </summary>
    public class PlaybackOption : LocalizedItem
    {
        public string Option
        {
            get
            {
                return Text;
            }

            set
            {
                Text = value;
            }
        }
    }

    /// <summary>
    /// An option of the inter-device function (sensitivity, switch profile, switch keymap).
    /// </summary>
    public class InterdeviceOptions : LocalizedItem
    {
        public string Option
        {
            get
            {
                return Text;
            }

            set
            {
                Text = value;
            }
        }
    }
}
