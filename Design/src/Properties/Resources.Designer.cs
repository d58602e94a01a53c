namespace Design.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Design.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap header_logo_25 {
            get {
                object obj = ResourceManager.GetObject("header_logo_25", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static byte[] ubuntu {
            get {
                object obj = ResourceManager.GetObject("ubuntu", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] flaticon {
            get {
                object obj = ResourceManager.GetObject("flaticon", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] digimono {
            get {
                object obj = ResourceManager.GetObject("digimono", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
