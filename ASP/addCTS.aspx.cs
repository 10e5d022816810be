/*
 * Builds the addCTS page on PELVOZA.CAT.addCTS as a standalone HTML document with no master page.
 * The constructor fills the shared resource and a one-entry dependency list once per process.
 * FrameworkInitialize then builds the tree: a doctype and html opening, a head with an empty
 * title, a body holding server form form1, and the closing tags. The form holds only an empty div,
 * and it is stored in the base-class form1 field.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// cat_addcts_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class cat_addcts_aspx : PELVOZA.CAT.addCTS, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {

        /// <summary>
        /// Becomes true after the first instance fills the statics, so later instances reuse them.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Shared string resource; it is installed on each instance in FrameworkInitialize before
        /// the tree is built.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Dependency list holding only this page's own .aspx file, since no master page is
        /// involved.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Initializes the page and its shared resources.
        /// </summary>
        /// <remarks>
        /// Auto-generated constructor.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public cat_addcts_aspx() {
            // Ties this class to its markup file; the template source directory comes from this
            // path.
            this.AppRelativeVirtualPath = "~/CAT/addCTS.aspx";
            if ((@__initialized == false)) {
                @__stringResource = this.ReadStringResource();
                string[] dependencies = new string[1];
                dependencies[0] = "~/CAT/addCTS.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
            // 30000000 seconds, about 347 days, set on every instance.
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
                // A profile that is not a DefaultProfile throws InvalidCastException from this
                // cast.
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
                // Typed access to the HttpApplication serving the current request.
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// __BuildControl__control3 builds the control title.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            // A registered activator supplies the title control; otherwise a plain HtmlTitle is
            // made. The control gets no ID and no field, so the code-behind reaches it only
            // through Page.Title.
            global::System.IServiceProvider @__activator = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlTitle)(@__activator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlTitle))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            }
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControl__control2 builds the control head.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead __BuildControl__control2() {
            // The head is built directly with the "head" tag, without the activator; the title is
            // its only child.
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.__BuildControl__control3();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlform1 builds the control form1.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlform1() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            // The form is resolved through the activator when one is registered and is otherwise
            // created directly.
            global::System.IServiceProvider @__activator = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(@__activator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            // Assigned to the base-class form1 field before its ID and children are set.
            this.form1 = @__ctrl;
            @__ctrl.ID = "form1";
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // The form's only content is an empty div with surrounding whitespace.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n        <div>\r\n        </div>\r\n    "));
            return @__ctrl;
        }
        
        /// <summary>
        /// __BuildControlTree builds the control tree for control 'cat_addcts_aspx'.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(cat_addcts_aspx __ctrl) {
            // Culture is set up first, so everything built after it uses the page's culture.
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // Children are added in document order: opening markup, head, body opening, form,
            // closing markup.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n"));
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n<body>\r\n    "));
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.__BuildControlform1();
            @__parser.AddParsedSubObject(@__ctrl2);
            // Closes the body and html elements opened by the literals above.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));
        }
        
        /// <summary>
        /// FrameworkInitialize method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization must run before any children are parsed into the page.
            base.FrameworkInitialize();
            // The resource is installed from offset 0 before the tree is built.
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            // Attaches the single-file dependency list to this instance.
            this.AddWrappedFileDependencies(__fileDependencies);
            // Enables request validation, so markup-like input in the form, query string or
            // cookies throws when first read.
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
            // Constant type identifier that the page framework uses, including for view state
            // validation.
            return -1616687229;
        }
        
        /// <summary>
        /// ProcessRequest method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // IHttpHandler entry point; the base call runs FrameworkInitialize and the page
            // lifecycle.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
