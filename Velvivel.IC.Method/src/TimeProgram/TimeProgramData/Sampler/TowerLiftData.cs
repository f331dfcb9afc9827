/*
 * Holds the three tower-lift settings of a time-program entry as bindable integer properties, and
 * moves them to and from the entry's named string parameters. CreateNew(entry) parses each
 * parameter it finds into a property, and UpdateTimeProgramEntry writes the current values back
 * only into parameters already present. Each setter logs the old and new value and raises a change
 * notification only when the value differs. The IDataErrorInfo indexer runs static predicate
 * arrays to report range errors for LiftRate and LiftPosition, and GetSummary maps the selection
 * index back to a position name for a readable line.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Velvivel.IC.Lumen;

#endregion

namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.Sampler {
    public class TowerLiftData : PropertyBindingBase, IDataErrorInfo {
        /// <summary>
        /// A check passes only when every predicate in its array is true, so another rule can be
        /// added by appending a predicate.
        /// </summary>
        private static readonly Predicate<TowerLiftData>[] CheckLiftPosition = {LiftPositionOk};

        private static readonly Predicate<TowerLiftData>[] CheckLiftRate = {IsAtLeastMinLiftRate, IsAtMostMaxLiftRate};

        private int mLiftPosition;

        /// <summary>
        /// Index into the values of LiftPositionList, 0 to 9; the indexer does not validate it.
        /// </summary>
        private int mLiftPositionSelection;

        private int mLiftRate;

        /// <summary>
        /// Always empty, so errors surface only per property through the indexer.
        /// </summary>
        public String Error {
            get { return String.Empty; }
        }

        public int LiftPosition {
            get { return mLiftPosition; }
            set {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", mLiftPosition, value);
                // The log line runs even for an unchanged value, but the early return keeps
                // listeners from being notified for it.
                if (value == mLiftPosition) {
                    return;
                }

                mLiftPosition = value;
                RaisePropertyChanged("LiftPosition");
            }
        }

        public int LiftPositionSelection {
            get { return mLiftPositionSelection; }
            set {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", mLiftPositionSelection, value);
                if (value == mLiftPositionSelection) {
                    return;
                }

                mLiftPositionSelection = value;
                RaisePropertyChanged("LiftPositionSelection");
            }
        }

        public int LiftRate {
            get { return mLiftRate; }
            set {
                Debug.GetInstance().LogFormat(1, "old: {0}, new: {1}", mLiftRate, value);
                if (value == mLiftRate) {
                    return;
                }

                mLiftRate = value;
                RaisePropertyChanged("LiftRate");
            }
        }

        /// <summary>
        /// Any other property name, including LiftPositionSelection, yields an empty string, which
        /// the binding treats as valid.
        /// </summary>
        public string this[string propertyName] {
            get {
                Debug.GetInstance().LogFormat(1, "{0}", propertyName);
                switch (propertyName) {
                    case "LiftRate":
                        return ValidateLiftRate(this);

                    case "LiftPosition":
                        return ValidateLiftPosition(this);
                }
                return string.Empty;
            }
        }

        public static TowerLiftData CreateNew() {
            // LiftRate 25 is the upper bound of the 3 to 25 range, so a new item starts valid.
            return new TowerLiftData {
                LiftPositionSelection = 0,
                LiftPosition = 0,
                LiftRate = 25
            };
        }

        public static TowerLiftData CreateNew(TimeProgramEntry entry) {
            var newItem = new TowerLiftData();

            // SingleOrDefault throws if two parameters share the name; a missing one gives null,
            // and TryParse of null returns false, so the property keeps its default 0.
            TimeProgramEntryParameter liftPositionSelection =
                    entry.Parameters.SingleOrDefault(p => p.Name.Equals("LiftPositionSelection"));
            int liftPositionSelectionVal;
            if (int.TryParse(liftPositionSelection?.Value, out liftPositionSelectionVal)) {
                newItem.LiftPositionSelection = liftPositionSelectionVal;
            }

            TimeProgramEntryParameter liftPosition = entry.Parameters.SingleOrDefault(p => p.Name.Equals("LiftPosition"));
            int liftPositionVal;
            if (int.TryParse(liftPosition?.Value, out liftPositionVal)) {
                newItem.LiftPosition = liftPositionVal;
            }

            TimeProgramEntryParameter liftRate = entry.Parameters.SingleOrDefault(p => p.Name.Equals("LiftRate"));
            int liftRateVal;
            // For example, a LiftRate value of "abc" leaves LiftRate at 0, which then fails the 3
            // to 25 check.
            if (int.TryParse(liftRate?.Value, out liftRateVal)) {
                newItem.LiftRate = liftRateVal;
            }
            return newItem;
        }

        public static String GetSummary(TimeProgramEntry timeProgramEntry) {
            TowerLiftData data = CreateNew(timeProgramEntry);

            Dictionary<String, int> liftPosition = data.LiftPositionList();

            // First throws if the selection is outside 0 to 9; a selection of 2 yields "Rinse
            // Position".
            var usedPosition = liftPosition.First(item => item.Value == data.LiftPositionSelection).Key;
            return string.Format("Lift position = {0}, Manual position = {1} ({2}), Lift rate = {3} ({4})",
                                 usedPosition, data.LiftPosition, ReportUnit.mm, data.LiftRate, "mm/s");
        }

        public Dictionary<String, int> LiftPositionList() {
            // A new dictionary is built on each call, mapping each display name to its selection
            // index.
            return new Dictionary<string, int> {
               {"Work Position", 0},
                {"Home Position", 1},
                {"Rinse Position", 2},
                {"Shift Position", 3},
                {"Special Position", 4},
                {"Manual Position", 5},
                {"External pos 1", 6},
                {"External pos 2", 7},
                {"External pos 3", 8},
                {"External pos 4", 9},
            };
        }

        public void UpdateTimeProgramEntry(TimeProgramEntry entry) {
            TimeProgramEntryParameter liftPositionSelection =
                    entry.Parameters.SingleOrDefault(p => p.Name.Equals("LiftPositionSelection"));
            // Invariant culture keeps the stored text independent of the machine's culture; a
            // missing parameter is skipped, not added.
            if (liftPositionSelection != null) liftPositionSelection.Value = LiftPositionSelection.ToString(CultureInfo.InvariantCulture);

            TimeProgramEntryParameter liftPosition = entry.Parameters.SingleOrDefault(p => p.Name.Equals("LiftPosition"));
            if (liftPosition != null) liftPosition.Value = LiftPosition.ToString(CultureInfo.InvariantCulture);

            TimeProgramEntryParameter liftRate = entry.Parameters.SingleOrDefault(p => p.Name.Equals("LiftRate"));
            if (liftRate != null) liftRate.Value = LiftRate.ToString(CultureInfo.InvariantCulture);
        }

        private static Boolean IsAtLeastMinLiftRate(TowerLiftData data) {
            // Both bounds are inclusive: 3 passes and 2 fails.
            return data.LiftRate >= 3;
        }

        private static Boolean IsAtMostMaxLiftRate(TowerLiftData data) {
            return data.LiftRate <= 25;
        }

        private static bool LiftPositionOk(TowerLiftData data) {
            // Inclusive range, so 0 and 125 pass and 126 fails.
            return data.LiftPosition >= 0 && data.LiftPosition <= 125;
        }

        private static String ValidateLiftPosition(TowerLiftData data) {
            // Returns the range message if any check fails, otherwise the empty string that marks
            // the value as valid.
            return !CheckLiftPosition.All(f => f.Invoke(data)) ? "Position range: 0 - 125 mm" : String.Empty;
        }

        private static String ValidateLiftRate(TowerLiftData data) {
            return !CheckLiftRate.All(f => f.Invoke(data)) ? "LiftRate range: 3 - 25 mm/s" : String.Empty;
        }
    }
}
