using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Velvivel.IC.RCNet.PlugIn
{
    using Agilent.RapidControl.DataInterfaces;

    /// <summary>
    /// Basic state informations of a RapidControl device.
    /// </summary>
    public class BasicStateInfos 
        : NotifyPropertyChangedBase, IRCBasicStateInfos
    {
        #region Fields
        /// <summary>
        /// Error informations of the device.
        /// </summary>
        private readonly ObservableCollection<string> errorInfo;

        /// <summary>
        /// Not ready informations of the device.
        /// </summary>
        private readonly ObservableCollection<string> notReadyInfo;

        /// <summary>
        /// Offline informations of the device.
        /// </summary>
        private readonly ObservableCollection<string> offlineInfo;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of the <see cref="BasicStateInfos"/> class.
        /// </summary>
        public BasicStateInfos()
        {
            // Handlers are attached in the constructor, so every later change to a list raises a
            // change notification for its array property.
            this.errorInfo = new ObservableCollection<string>();
            this.errorInfo.CollectionChanged += ErrorInfoCollectionChanged;

            this.notReadyInfo = new ObservableCollection<string>();
            this.notReadyInfo.CollectionChanged += NotReadyInfoCollectionChanged;

            this.offlineInfo = new ObservableCollection<string>();
            this.offlineInfo.CollectionChanged += OfflineInfoCollectionChanged;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="BasicStateInfos"/> class.
        /// </summary>
        /// <param name="basicStateInfos">Basic state informations of a RapidControl device.</param>
        public BasicStateInfos(BasicStateInfos basicStateInfos)
            : this()
        {
            this.CopyFrom(basicStateInfos);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Error informations of the device.
        /// </summary>
        public string[] ErrorInfo
        {
            // Returns a snapshot copy; changing the array does not affect the stored list, and a
            // new array is built on each read.
            get { return this.errorInfo.ToArray(); }
        }

        /// <summary>
        /// Not ready informations of the device.
        /// </summary>
        public string[] NotReadyInfo
        {
            get { return this.notReadyInfo.ToArray(); }
        }

        /// <summary>
        /// Offline informations of the device.
        /// </summary>
        public string[] OfflineInfo
        {
            get { return this.offlineInfo.ToArray(); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Resets all informations.
        /// </summary>
        public void Reset()
        {
            // Each Clear raises a Reset action and so one notification per list, even when a list
            // was already empty.
            this.errorInfo.Clear();
            this.notReadyInfo.Clear();
            this.offlineInfo.Clear();
        }

        /// <summary>
        /// Adds an error information.
        /// </summary>
        /// <param name="info">Error information to add.</param>
        public void AddErrorInfo(string info)
        {
            // Duplicates are allowed; the same text can appear several times.
            this.errorInfo.Add(info);
        }

        /// <summary>
        /// Adds a not ready information.
        /// </summary>
        /// <param name="info">Not ready information to add.</param>
        public void AddNotReadyInfo(string info)
        {
            this.notReadyInfo.Add(info);
        }

        /// <summary>
        /// Adds an offline information.
        /// </summary>
        /// <param name="info">Offline information to add.</param>
        public void AddOfflineInfo(string info)
        {
            this.offlineInfo.Add(info);
        }

        /// <summary>
        /// Removes an error information.
        /// </summary>
        /// <param name="info">Error information to remove.</param>
        public void RemoveErrorInfo(string info)
        {
            // Removes only the first matching entry; with duplicates, the others remain. Removing
            // a missing entry does nothing and raises no event.
            this.errorInfo.Remove(info);
        }

        /// <summary>
        /// Removes a not ready information.
        /// </summary>
        /// <param name="info">Not ready information to remove.</param>
        public void RemoveNotReadyInfo(string info)
        {
            this.notReadyInfo.Remove(info);
        }

        /// <summary>
        /// Removes an offline information.
        /// </summary>
        /// <param name="info">Offline information to remove.</param>
        public void RemoveOfflineInfo(string info)
        {
            this.offlineInfo.Remove(info);
        }

        /// <summary>
        /// Offline informations changed.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OfflineInfoCollectionChanged(object sender,
                                                  NotifyCollectionChangedEventArgs e)
        {
            // Every action results in the same notification; the switch only leaves out any action
            // outside these five.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    this.RaisePropertyChanged(() => OfflineInfo);
                    break;
            }
        }

        /// <summary>
        /// Not ready informations changed.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event arguments.</param>
        private void NotReadyInfoCollectionChanged(object sender,
                                                   NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    this.RaisePropertyChanged(() => NotReadyInfo);
                    break;
            }
        }

        /// <summary>
        /// Error informations changed.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event arguments.</param>
        private void ErrorInfoCollectionChanged(object sender,
                                                NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    this.RaisePropertyChanged(() => ErrorInfo);
                    break;
            }
        }

        /// <summary>
        /// Copies the values of another basic state informations object.
        /// </summary>
        /// <param name="basicStateInfos">Basic state informations of a RapidControl device.</param>
        public void CopyFrom(BasicStateInfos basicStateInfos)
        {
            // Clearing first makes this an exact replacement rather than a merge with the existing
            // entries.
            this.Reset();

            // Entries are added one at a time, so each raises its own notification: a list of n
            // items gives a Reset plus n Add events.
            foreach (var info in basicStateInfos.errorInfo)
            {
                this.errorInfo.Add(info);
            }

            foreach (var info in basicStateInfos.notReadyInfo)
            {
                this.notReadyInfo.Add(info);
            }

            // Copying from this same instance would clear the source first and leave all three
            // lists empty.
            foreach (var info in basicStateInfos.offlineInfo)
            {
                this.offlineInfo.Add(info);
            }
        }
        #endregion
    }
}
