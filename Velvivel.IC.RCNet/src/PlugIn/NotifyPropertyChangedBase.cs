using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Velvivel.IC.RCNet.PlugIn
{
    // Implements INotifyPropertyChanged
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        /// <summary>
        /// One args instance per property name is created on first raise and reused for every later
        /// raise of that name.
        /// </summary>
        private readonly Dictionary<string, PropertyChangedEventArgs> propertyArgsCache = new Dictionary<string, PropertyChangedEventArgs>(); // to save memory

        /// <summary>
        /// The empty default handler keeps the event non-null, so raising it needs no null check
        /// even with no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        // Raises this object's PropertyChanged event for the property expression specified
        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            // The cast throws InvalidCastException when the lambda body is not a plain member
            // access, e.g. () => a + b.
            MemberExpression expression = (MemberExpression)property.Body; // member the expression references
            // The name passed on is exactly the member named in the lambda, with its case as
            // written.
            string propertyName = expression.Member.Name; // the member's name
            RaisePropertyChanged(propertyName); // raise PropertyChanged event
        }

        // Raises the PropertyChanged event for the property specified
        protected void RaisePropertyChanged(string propertyName)
        {
            // A null or empty name raises nothing; WPF would otherwise read an empty name as "all
            // properties changed".
            if (propertyArgsCache == null || string.IsNullOrEmpty(propertyName)) return; // validate arguments

            PropertyChangedEventArgs args;

            if (!propertyArgsCache.TryGetValue(propertyName, out args) || args == null) // if event args aren't cached
            {
                args = new PropertyChangedEventArgs(propertyName);
                propertyArgsCache[propertyName] = args; // cache the event args
            }
            RaisePropertyChanged(args);
        }

        // Raises this object's PropertyChanged event for the PropertyChangedEventArgs specified
        protected virtual void RaisePropertyChanged(PropertyChangedEventArgs propertyChangedEventArgs)
        {
            PropertyChanged(this, propertyChangedEventArgs);
        }
    }
}
