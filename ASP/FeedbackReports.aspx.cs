/*
 * Builds the Feedback Reports page on top of PELVOZA.CAT.FeedbackReports by filling the "head" and
 * "ContentPlaceHolder1" slots of ~/Header.Master. The constructor fills three static fields once
 * per process: the shared string resource and the file-dependency list. FrameworkInitialize then
 * points the page at that resource, builds the control tree and registers the dependencies, in
 * that order. The main content is large HTML chunks read from the resource by offset and length.
 * Label2, Label1 and Label3 sit between those chunks and are stored in base-class fields so the
 * code-behind can fill them.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// cat_feedbackreports_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class cat_feedbackreports_aspx : PELVOZA.CAT.FeedbackReports, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {

        /// <summary>
        /// Set once the two statics below are filled, so later instances of this page skip reading
        /// the resource and resolving dependencies again.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Shared text block that CreateResourceBasedLiteralControl slices by offset and length;
        /// FrameworkInitialize must install it before any content is built.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Wrapped dependency list for the .aspx file and its master page, attached to every
        /// instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Initializes the page and its shared resources.
        /// </summary>
        /// <remarks>
        /// Auto-generated constructor.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public cat_feedbackreports_aspx() {
            // Identifies the markup file this class stands for; the page takes its template source
            // directory from this path.
            this.AppRelativeVirtualPath = "~/CAT/FeedbackReports.aspx";
            // The check runs per process: the first instance fills the statics, and every later
            // instance reuses them.
            if ((@__initialized == false)) {
                @__stringResource = this.ReadStringResource();
                // Two entries, the page and the master page it relies on, so a change to either is
                // tracked against this page.
                string[] dependencies = new string[2];
                dependencies[0] = "~/CAT/FeedbackReports.aspx";
                dependencies[1] = "~/Header.Master";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
            // ScriptTimeout is in seconds, so 30000000 is about 347 days (30000000 / 86400); it is
            // set on every instance, not only the first.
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
                // This is a direct cast, so a configured profile that is not a DefaultProfile
                // throws InvalidCastException instead of yielding null.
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
                // Gives the page typed access to the HttpApplication that is serving the current
                // request.
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// __BuildControlContent1 builds the template for the content placeholder 'head'.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(global::System.Web.UI.Control __ctrl) {
            // The master's "head" slot receives only a line break, so this page adds nothing to
            // the document head.
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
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
            // When a web object activator is registered, the Label comes from it; otherwise a
            // plain Label is created. The activator must return a non-null Label for the
            // assignments below to work.
            global::System.IServiceProvider @__activator = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(@__activator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            // Stored in the base-class Label2 field so the code-behind can set its text during the
            // page lifecycle.
            this.Label2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            // The style sheet skin is applied before the ID and any later settings, so values
            // assigned afterward take precedence over the theme.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Label2";
            return @__ctrl;
        }

        /// <summary>
        /// __BuildControlLabel1 builds the control Label1.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label __BuildControlLabel1() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            global::System.IServiceProvider @__activator = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(@__activator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            // Same pattern as Label2; this instance backs the base-class Label1 field.
            this.Label1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Label1";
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
            // Backs the base-class Label3 field, which renders just before the table body closes.
            this.Label3 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "Label3";
            return @__ctrl;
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
            // The chunks chain end to end: 183488 + 16318 = 199806 starts the second chunk, and
            // 199806 + 334 = 200140 starts the third. The labels sit at those seams, and the true
            // argument marks each chunk as ASCII-only.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(183488, 16318, true));
            // Children are added in document order, and that order is the render order: chunk,
            // Label2, chunk, Label1, chunk, Label3, closing markup.
            global::System.Web.UI.WebControls.Label @__ctrl1 = this.__BuildControlLabel2();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(199806, 334, true));
            global::System.Web.UI.WebControls.Label @__ctrl2 = this.__BuildControlLabel1();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(200140, 2107, true));
            global::System.Web.UI.WebControls.Label @__ctrl3 = this.__BuildControlLabel3();
            @__parser.AddParsedSubObject(@__ctrl3);
            // This literal closes a table body, the table and a div, so Label3's output is the
            // last content inside that table body.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("                          \r\n        </tbody>\r\n    </table>\r\n</div>\r\n\r\n"));
        }
        
        /// <summary>
        /// __BuildControlTree builds the control tree for control 'cat_feedbackreports_aspx'.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(cat_feedbackreports_aspx __ctrl) {
            // Title and MasterPageFile are set first; MasterPageFile can only be changed up to
            // PreInit, and the master binds these content templates later.
            __ctrl.Title = "Feedback Reports";
            __ctrl.MasterPageFile = "~/Header.Master";
            this.InitializeCulture();
            // Template keys must match ContentPlaceHolder IDs in Header.Master; the build
            // delegates run only when the master instantiates its placeholders.
            this.AddContentTemplate("head", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("ContentPlaceHolder1", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // These two line breaks are the whitespace left around the Content sections of the
            // markup.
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
            // Base initialization runs first so the page is ready to accept parsed children.
            base.FrameworkInitialize();
            // This call must come before __BuildControlTree, because the resource-based literals
            // built there read through this pointer; offset 0 makes chunk offsets count from the
            // start of the resource.
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            // Attaches the shared dependency list to this instance.
            this.AddWrappedFileDependencies(__fileDependencies);
            // Enables request validation, so the form, query string and cookie values are checked
            // when the code-behind first reads them. Markup-like input then throws
            // HttpRequestValidationException.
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
            // Fixed value that identifies this page type to the page framework, which folds it
            // into view state validation.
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
            // IHttpHandler entry point; FrameworkInitialize and the whole page lifecycle run
            // inside the base call.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
