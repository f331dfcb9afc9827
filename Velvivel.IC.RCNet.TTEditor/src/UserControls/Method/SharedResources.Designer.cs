namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method {

    /// <summary>
    /// Provides standardized access to localized strings of columns, error
    /// messages etc. especially through String table resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class SharedResources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SharedResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Velvivel.IC.RCNet.TTEditor.UserControls.Method.SharedResources", typeof(SharedResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AuditTrail_AddedParameter {
            get {
                return ResourceManager.GetString("AuditTrail_AddedParameter", resourceCulture);
            }
        }

        internal static string AuditTrail_ChangedParameter {
            get {
                return ResourceManager.GetString("AuditTrail_ChangedParameter", resourceCulture);
            }
        }

        internal static string AuditTrail_DeletedParameter {
            get {
                return ResourceManager.GetString("AuditTrail_DeletedParameter", resourceCulture);
            }
        }

        internal static string AuditTrail_MovedParameter {
            get {
                return ResourceManager.GetString("AuditTrail_MovedParameter", resourceCulture);
            }
        }

        internal static string Boolean_False {
            get {
                return ResourceManager.GetString("Boolean_False", resourceCulture);
            }
        }

        internal static string Boolean_True {
            get {
                return ResourceManager.GetString("Boolean_True", resourceCulture);
            }
        }

        internal static string Consistency_UnsupportedValue {
            get {
                return ResourceManager.GetString("Consistency_UnsupportedValue", resourceCulture);
            }
        }

        internal static string String_VialPrefix {
            get {
                return ResourceManager.GetString("String_VialPrefix", resourceCulture);
            }
        }
    }
}
