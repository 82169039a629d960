using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Globalization;
using CatLanguage.LanguageEvent;
using System.CodeDom.Compiler;

namespace EmbeddedResources {
    /// <summary>
    ///  A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [GeneratedCode( "System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0" )]
    [DebuggerNonUserCode()]
    internal class LocalizedImages {
        internal LocalizedImages() : base() {
        }
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals( resourceMan, null )) {
                    System.Resources.ResourceManager temp =
                    new System.Resources.ResourceManager( StringDecoder.DecodeString( 6572 )
                    , typeof( LocalizedImages ).Assembly );
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Exit {
            get {
                object obj = ResourceManager.GetObject( StringDecoder.DecodeString( 5912 )
                , resourceCulture );
                return ((System.Drawing.Bitmap)( obj ));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Export {
            get {
                object obj = ResourceManager.GetObject( StringDecoder.DecodeString( 5669 )
                , resourceCulture );
                return ((System.Drawing.Bitmap)( obj ));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Import {
            get {
                object obj = ResourceManager.GetObject( StringDecoder.DecodeString( 5558 )
                , resourceCulture );
                return ((System.Drawing.Bitmap)( obj ));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Save {
            get {
                object obj = ResourceManager.GetObject( StringDecoder.DecodeString( 5825 )
                , resourceCulture );
                return ((System.Drawing.Bitmap)( obj ));
            }
        }
    }
}
