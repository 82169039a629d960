/*
 * Exposes a fixed set of bitmap images from the assembly's embedded resources as static
 * properties. The ResourceManager property builds one System.Resources.ResourceManager on first
 * use, with a base name from StringTable.c0786ee73f016a76a8497675f92c47934, and caches it in a
 * static field. Each image property asks that manager for one named object, passing the shared
 * culture field, and casts the result to Bitmap. Culture is the only settable state, and changing
 * it changes which localized variant every later lookup returns. No call order is required,
 * because the manager is created on demand by whichever property is read first.
 */
namespace App {
    /// <summary>
    /// The debugger attribute makes the debugger step over these members by default, and the
    /// generated-code attribute tells analysis tools to treat the class as tool-produced.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Icons {
        
        /// <summary>
        /// Cached manager shared by every image property. It is null until ResourceManager is first
        /// read, then set and reused for the rest of the process.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Culture passed to every GetObject call. It starts null, and a null culture makes the
        /// manager resolve resources against the current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// An instance constructor exists, but every member is static, so no instance is needed to
        /// read an image.
        /// </summary>
        internal Icons() {
        }
        
        /// <summary>
        /// Creates the manager lazily. On the first read the cached field is null, so a new manager
        /// is built and stored, and later reads return that same object. Building a ResourceManager
        /// does not open the resources yet. A base name that matches nothing therefore surfaces
        /// only at the first GetObject call, as a MissingManifestResourceException.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // ReferenceEquals tests for null by identity, so no overloaded equality operator
                // is involved in the check.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name comes from StringTable with key 120306. typeof(Icons).Assembly
                    // binds the lookup to the assembly that contains this class, so the neutral
                    // resources must be embedded there. Culture-specific variants are looked for
                    // in that assembly's satellite assemblies.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringTable.c0786ee73f016a76a8497675f92c47934(120306), typeof(Icons).Assembly);
                    // Without this store, every property read would build a fresh manager and
                    // reload its resource sets.
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Getter and setter work directly on the static field. A value set here applies across the
        /// whole application to every image property read afterwards, on any thread. It changes
        /// only the culture argument of each lookup, not the manager. Setting it back to null
        /// restores lookup by the current UI culture.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each image property follows the same steps. It reads ResourceManager, creating the
        /// manager on first use, and asks it for the object whose name StringTable returns for a
        /// numeric key, using resourceCulture. It then casts the result to Bitmap. If the resource
        /// set exists but has no entry of that name, GetObject returns null and so does the
        /// property.
        /// </summary>
        internal static global::System.Drawing.Bitmap Arrow {
            get {
                // GetObject searches the requested culture first, then falls back through its
                // parent cultures to the neutral resources. A culture that has no image of its own
                // therefore still yields the neutral one.
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120377), resourceCulture);
                // This is a direct cast, not an 'as' conversion. An entry that exists but is not a
                // Bitmap throws InvalidCastException here instead of quietly returning null.
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Browse {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120388), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Cat {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120401), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Cat1 is a separate resource entry from Cat, fetched with its own key 120408. The two
        /// lookups are independent and may return different images.
        /// </summary>
        internal static global::System.Drawing.Bitmap Cat1 {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120408), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap cat4pluslogo {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120417), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Most properties use keys between 120377 and 121116, rising in property order, but some
        /// use keys outside that run, such as 8636 here. The key is only an argument to
        /// StringTable, and changing it changes which resource name is requested.
        /// </summary>
        internal static global::System.Drawing.Bitmap Clear {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(8636), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Clock {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(2357), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Close {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(36439), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Configuration {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(3275), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Connect {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120442), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Copy {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120457), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap CustomerSupport {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120466), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Cut {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120497), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DateSelect {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120504), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Delete {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(9541), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Delete1 and Delete use different keys, 120525 and 9541. Renaming either property does
        /// not affect the other's lookup, because only the key determines which entry is fetched.
        /// </summary>
        internal static global::System.Drawing.Bitmap Delete1 {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120525), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DownArrow {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120540), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap EditAccount {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120559), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Excel {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120582), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Nothing is cached at this level: every read of this property makes a new GetObject call.
        /// A caller that uses the same image repeatedly can keep the returned reference instead of
        /// reading the property again.
        /// </summary>
        internal static global::System.Drawing.Bitmap Exit {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(54429), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Filter {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(13762), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap gcat4pluslogo {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120593), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Identify {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(72240), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Internet {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120620), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Manual {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120637), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Minus {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120650), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap NewDownload {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120661), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap NewDownload1 {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120684), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Open {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120709), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Paste {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120718), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// PC and PC1 are two distinct entries with keys 9141 and 120729, and each is looked up on
        /// its own.
        /// </summary>
        internal static global::System.Drawing.Bitmap PC {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(9141), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap PC1 {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120729), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Plus {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120736), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Print {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120745), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Print1 {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120756), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Print, Print1 and Print2 are three distinct entries with keys 120745, 120756 and 120769.
        /// Each is fetched on its own, and none falls back to another, so a missing one simply
        /// yields null.
        /// </summary>
        internal static global::System.Drawing.Bitmap Print2 {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120769), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap QuikView {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120782), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap DORRIVIA_LOGO_R_RGB {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120799), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Bellelor {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120838), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Redo {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120867), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The resource name here comes only from StringTable with key 90932. An image added in the
        /// same way needs a key whose StringTable result matches the entry's name in the resources.
        /// </summary>
        internal static global::System.Drawing.Bitmap Save {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(90932), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap SelectAll {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120876), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Send {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120895), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ServiceRequest {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120904), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Shrink {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120933), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap RENTADEX {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120946), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap RENTADEX_Bellelorlogo_block {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(120953), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// The same manager and culture field serve this property as all the others. A Culture
        /// change made between two reads of Stop can therefore return different localized images.
        /// </summary>
        internal static global::System.Drawing.Bitmap Stop {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(121010), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Tools {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(121019), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Undo {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(121030), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap UpArrow {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(121039), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Lookups pass the resourceCulture field directly rather than reading Culture. The result
        /// is the same, because Culture only wraps that field.
        /// </summary>
        internal static global::System.Drawing.Bitmap Updates {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(121054), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Usb {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(121069), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// USBConnected and Usb are different entries with keys 121076 and 121069. GetObject
        /// matches names case-sensitively by default, so even entries differing only in letter case
        /// would be separate.
        /// </summary>
        internal static global::System.Drawing.Bitmap USBConnected {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(121076), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap Warning {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(121101), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        /// Like every other image property, this one throws MissingManifestResourceException if no
        /// resources match the base name. The exception recurs on each read, because the cached
        /// manager keeps failing to find the resources.
        /// </summary>
        internal static global::System.Drawing.Bitmap WebConnected {
            get {
                object obj = ResourceManager.GetObject(StringTable.c0786ee73f016a76a8497675f92c47934(121116), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
