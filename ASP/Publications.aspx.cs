/*
 * Builds the Publications page on PELVOZA.CAT.Publications inside ~/Header.Master, placing content
 * into its "head" and "ContentPlaceHolder1" slots. Static state is filled by the first constructed
 * instance and shared by all later ones. This state is the string resource holding most of the
 * markup and the dependency list for the page and its master. FrameworkInitialize installs the
 * resource, builds the tree and attaches the dependencies. The body is three resource chunks with
 * Label4, Label2 and Label3 between them, followed by literal markup that closes a select list, an
 * Update submit field and a form.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// cat_publications_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class cat_publications_aspx : PELVOZA.CAT.Publications, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {

        /// <summary>
        /// Guards the one-time filling of the two statics below; it stays true for the life of the
        /// process.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Holds the shared markup text that every resource-based literal of this page is cut from.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped list of the .aspx and master file paths, shared by all instances of the page.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Initializes the page and its shared resources.
        /// </summary>
        /// <remarks>
        /// Auto-generated constructor.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public cat_publications_aspx() {
            // Names the markup file behind this class; the page's template source directory is
            // taken from it.
            this.AppRelativeVirtualPath = "~/CAT/Publications.aspx";
            // Only the first instance reads the resource and resolves dependencies; later
            // instances skip straight to the timeout setting.
            if ((@__initialized == false)) {
                @__stringResource = this.ReadStringResource();
                // The master page is listed alongside the page, so an edit to Header.Master is
                // tracked for this page too.
                string[] dependencies = new string[2];
                dependencies[0] = "~/CAT/Publications.aspx";
                dependencies[1] = "~/Header.Master";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
            // Seconds, not milliseconds: 30000000 s is roughly 347 days, applied on every
            // instance.
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Profile property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Direct cast of the context profile; a profile of another type throws
                // InvalidCastException here.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        /// <remarks>
        /// Auto-generated property.
        /// </remarks>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                // Exposes the current request's HttpApplication with its concrete type.
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// __BuildControlLabel4 builds the control Label4.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControlLabel4() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            // A registered web object activator supplies the Label; without one a new Label is
            // constructed. The activator is expected to return a non-null Label.
            global::System.IServiceProvider @__activator = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(@__activator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            // Exposed through the base-class Label4 field so the code-behind can write into it.
            this.Label4 = @__ctrl;
            @__ctrl.TemplateControl = this;
            // The skin is applied before the ID is set and before the code-behind touches the
            // control, so later settings override skin values.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Label4";
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlLabel2 builds the control Label2.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControlLabel2() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            global::System.IServiceProvider @__activator = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(@__activator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            // Label2 follows the same creation steps and is placed after the second resource
            // chunk.
            this.Label2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Label2";
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlLabel3 builds the control Label3.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControlLabel3() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            global::System.IServiceProvider @__activator = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(@__activator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            // Label3 is the last label; the markup that closes the select element comes straight
            // after it.
            this.Label3 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Label3";
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlContent1 builds the template for the content placeholder 'head'.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // The "head" placeholder receives only a line break, so no extra head elements come
            // from this page.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// __BuildControlContent2 builds the template for the content placeholder 'ContentPlaceHolder1'.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // The offsets chain with no gap: 0 + 8442 = 8442, 8442 + 1900 = 10342, and 10342 +
            // 1432 = 11774 would be the end of the third chunk. Each label fills a seam, and true
            // flags the chunk as ASCII-only.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(0, 8442, true));
            // Add order is render order: chunk, Label4, chunk, Label2, chunk, Label3, then the
            // closing literal.
            global::System.Web.UI.WebControls.Label @__ctrl1 = this.__BuildControlLabel4();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(8442, 1900, true));
            global::System.Web.UI.WebControls.Label @__ctrl2 = this.__BuildControlLabel2();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(10342, 1432, true));
            global::System.Web.UI.WebControls.Label @__ctrl3 = this.__BuildControlLabel3();
            @__parser.AddParsedSubObject(@__ctrl3);
            // The closing markup ends a select element, adds a form field with a 300px-wide
            // "Update" submit input, and closes the form and two divs.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("  \r\n            </select>\r\n       </div>\r\n       <div class=\"form__field\">\r\n       <input type=\"submit\" value=\"Update\" style=\"width: 300px;\" />\r\n       </div>          \r\n       </form>\r\n  </div>\r\n</div>\r\n\r\n"));
        }
        
        /// <summary>
        /// __BuildControlTree builds the control tree for control 'cat_publications_aspx'.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(cat_publications_aspx __ctrl) {
            // MasterPageFile must be set before PreInit ends; setting it here, during tree
            // construction, meets that rule.
            __ctrl.Title = "Publications";
            __ctrl.MasterPageFile = "~/Header.Master";
            this.InitializeCulture();
            // The "head" and "ContentPlaceHolder1" keys have to match placeholder IDs in
            // Header.Master for the content to appear.
            this.AddContentTemplate("head", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("ContentPlaceHolder1", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // The two line breaks are the whitespace between the Content sections of the markup.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// FrameworkInitialize method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup comes first; the steps after it depend on the page being ready for
            // children.
            base.FrameworkInitialize();
            // The string resource must be installed before __BuildControlTree runs, since the
            // chunk literals built there read through this pointer from offset 0.
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            // Attaches the shared dependency list to this request's page instance.
            this.AddWrappedFileDependencies(__fileDependencies);
            // Turns on lazy request validation, so markup-like values in the form, query string or
            // cookies throw HttpRequestValidationException when first read.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// GetTypeHashCode method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Constant that the page framework uses to identify this page type, including in view
            // state validation.
            return -1988221022;
        }
        
        /// <summary>
        /// ProcessRequest method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Request entry point; the base call drives FrameworkInitialize and the full page
            // lifecycle.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
