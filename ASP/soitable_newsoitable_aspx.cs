/*
 * Builds the page at ~/SOITable/newsoitable.aspx, titled "New SOI Build", as content for the
 * master page ~/Header.Master rather than as a full HTML document. The constructor fills static
 * fields once with the string resource and a dependency list covering both the page and the
 * master, then sets the script timeout on every instance. FrameworkInitialize points the page at
 * the string resource and runs __BuildControlTree, which registers two content builders. One
 * builder fills the master's "head" placeholder with a line break. The other fills
 * "ContentPlaceHolder1" by interleaving slices of the string resource with twelve labels and a
 * form. The form holds two hidden text inputs with static ids, rowindex and newrow, and a hidden
 * save area whose btnSave posts back to btnSave_Click. Each builder stores its control in the
 * matching base-class field.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///newsoitable1 的派生类
    ///</summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class soitable_newsoitable_aspx : PELVOZA.SOITable.newsoitable1, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time loading of the two static fields below; it is set to true only after
        /// both are assigned.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public soitable_newsoitable_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/SOITable/newsoitable.aspx";
            if ((ASP.soitable_newsoitable_aspx.@__initialized == false)) {
                ASP.soitable_newsoitable_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[2];
                dependencies[0] = "~/SOITable/newsoitable.aspx";
                // The master page is listed next to the page itself, so a change to either file is
                // tracked as a dependency of this page.
                dependencies[1] = "~/Header.Master";
                ASP.soitable_newsoitable_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.soitable_newsoitable_aspx.@__initialized = true;
            }
            // Applied on every instance, not only the first. ScriptTimeout counts seconds, so
            // 30000000 is about 347 days.
            this.Server.ScriptTimeout = 30000000;
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // A profile that is not a DefaultProfile makes this cast throw
                // InvalidCastException; a null profile is returned as null.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The master's head placeholder receives only a line break; this page adds no head
            // controls.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel1() {
            System.Web.UI.WebControls.Label @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            // Each builder below asks HttpRuntime.WebObjectActivator for the control when one is
            // registered, and otherwise calls the constructor. The activator must return the
            // requested type, or the cast throws.
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            // The label is stored in the base class's Label1 field before any property is set, so
            // that field refers to the instance placed in the tree.
            this.Label1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            // The page's stylesheet skin is applied before the ID and any later property, so
            // values set afterwards take precedence over the skin.
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "Label1";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel12() {
            System.Web.UI.WebControls.Label @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            // Label12 follows the same steps as Label1. The content builder places it directly
            // inside the selSOI select element.
            this.Label12 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "Label12";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControlrowindex() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputText)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            }
            // Stored in the base class's rowindex field so code there can read the value posted
            // back from this input.
            this.rowindex = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.ID = "rowindex";
            // ClientIDMode.Static renders the id as exactly "rowindex", whatever naming containers
            // wrap it, so client script can look it up by that id.
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "color:black");
            // Starts empty each time the tree is built; a posted value replaces it later through
            // the control's normal post-data loading.
            @__ctrl.Value = "";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControlnewrow() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlInputText)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlInputText))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            }
            // Same setup as rowindex: a static client id "newrow", black text and an empty initial
            // value, stored in the newrow field.
            this.newrow = @__ctrl;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.ID = "newrow";
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "color:black");
            @__ctrl.Value = "";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnSave() {
            System.Web.UI.WebControls.Button @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            this.btnSave = @__ctrl;
            // The skin is applied first, so the class attribute, ID and Text set after it are the
            // values that render.
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "buttongreen");
            @__ctrl.ID = "btnSave";
            @__ctrl.Text = "Save Change";
            // Removing the handler before adding it keeps this builder from attaching
            // btnSave_Click twice to the same button.
            @__ctrl.Click -= new System.EventHandler(this.btnSave_Click);
            @__ctrl.Click += new System.EventHandler(this.btnSave_Click);
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            // The form gets no ID and is not stored in a field; only its TemplateControl is set to
            // this page.
            @__ctrl.TemplateControl = this;
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Markup order inside the form: a hidden div with rowindex and newrow, then the hidden
            // savebutton div holding btnSave and a plain HTML Cancel button that calls
            // canceldrag() on the client.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div style=\"display: none;\">\r\n    "));
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl1 = this.@__BuildControlrowindex();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl2 = this.@__BuildControlnewrow();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </div>\r\n    <div id=\"savebutton\" style=\"display: none; margin-left: 35px;\">\r\n        "));
            System.Web.UI.WebControls.Button @__ctrl3 = this.@__BuildControlbtnSave();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <button class=\"buttonred\" onclick=\"canceldrag()\">Cancel</button>\r\n    </div>    \r\n"));
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel2() {
            System.Web.UI.WebControls.Label @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            // Labels 2 through 11 repeat Label1's steps. Each field and ID must match its number,
            // because the content builder places them in numeric order between resource slices.
            this.Label2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "Label2";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel3() {
            System.Web.UI.WebControls.Label @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.Label3 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "Label3";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel4() {
            System.Web.UI.WebControls.Label @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.Label4 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "Label4";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel5() {
            System.Web.UI.WebControls.Label @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.Label5 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "Label5";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel6() {
            System.Web.UI.WebControls.Label @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.Label6 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "Label6";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel7() {
            System.Web.UI.WebControls.Label @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.Label7 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "Label7";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel8() {
            System.Web.UI.WebControls.Label @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.Label8 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "Label8";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel9() {
            System.Web.UI.WebControls.Label @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.Label9 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "Label9";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel10() {
            System.Web.UI.WebControls.Label @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.Label10 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "Label10";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControlLabel11() {
            System.Web.UI.WebControls.Label @__ctrl;
            System.IServiceProvider @__activator = System.Web.HttpRuntime.WebObjectActivator;
            if ((@__activator != null)) {
                @__ctrl = ((System.Web.UI.WebControls.Label)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.Label();
            }
            this.Label11 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(((System.Web.UI.Page)(this)));
            @__ctrl.ID = "Label11";
            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // CreateResourceBasedLiteralControl takes an offset and a length into the string
            // resource, and true marks the slice as ASCII-only. This first slice covers 45875
            // characters starting at 130082.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(130082, 45875, true));
            System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControlLabel1();
            @__parser.AddParsedSubObject(@__ctrl1);
            // This inline literal closes the span, h1 and div around Label1. It then opens the
            // selSOI select, whose onchange calls addurlvariable(), and Label12 is appended inside
            // it.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</span></h1></div>\r\n<hr />\r\n<br />\r\n<div style=\"text-align: center; min-width: 520px;\">\r\n    <select id=\"selSOI\" style=\"width: 450px;\" onchange=\"addurlvariable()\">\r\n        "));
            System.Web.UI.WebControls.Label @__ctrl2 = this.@__BuildControlLabel12();
            @__parser.AddParsedSubObject(@__ctrl2);
            // The inline literal above is not taken from the resource, so this slice starts
            // exactly where the first ended: 130082 + 45875 = 175957.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(175957, 741, true));
            // The form with the hidden inputs and save area sits between two resource slices, so
            // its position in the HTML depends on this call order.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3 = this.@__BuildControl__control2();
            @__parser.AddParsedSubObject(@__ctrl3);
            // Each later slice starts where the previous one ended, for example 176698 + 2058 =
            // 178756 for the slice after Label2. An offset or length that no longer matches the
            // resource renders the wrong text.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(176698, 2058, true));
            System.Web.UI.WebControls.Label @__ctrl4 = this.@__BuildControlLabel2();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(178756, 1800, true));
            System.Web.UI.WebControls.Label @__ctrl5 = this.@__BuildControlLabel3();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(180556, 537, true));
            System.Web.UI.WebControls.Label @__ctrl6 = this.@__BuildControlLabel4();
            @__parser.AddParsedSubObject(@__ctrl6);
            // Slices continue back to back: 181093 + 547 = 181640 is the start of the slice that
            // follows Label5.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(181093, 547, true));
            System.Web.UI.WebControls.Label @__ctrl7 = this.@__BuildControlLabel5();
            @__parser.AddParsedSubObject(@__ctrl7);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(181640, 501, true));
            System.Web.UI.WebControls.Label @__ctrl8 = this.@__BuildControlLabel6();
            @__parser.AddParsedSubObject(@__ctrl8);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(182141, 1228, true));
            System.Web.UI.WebControls.Label @__ctrl9 = this.@__BuildControlLabel7();
            @__parser.AddParsedSubObject(@__ctrl9);
            // After Label7 the slice runs from 183369 for 1874 characters, ending at 185243, where
            // the next slice begins.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(183369, 1874, true));
            System.Web.UI.WebControls.Label @__ctrl10 = this.@__BuildControlLabel8();
            @__parser.AddParsedSubObject(@__ctrl10);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(185243, 563, true));
            System.Web.UI.WebControls.Label @__ctrl11 = this.@__BuildControlLabel9();
            @__parser.AddParsedSubObject(@__ctrl11);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(185806, 573, true));
            System.Web.UI.WebControls.Label @__ctrl12 = this.@__BuildControlLabel10();
            @__parser.AddParsedSubObject(@__ctrl12);
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(186379, 526, true));
            System.Web.UI.WebControls.Label @__ctrl13 = this.@__BuildControlLabel11();
            @__parser.AddParsedSubObject(@__ctrl13);
            // The last slice ends at 186905 + 1029 = 187934, and nothing is appended after it.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(186905, 1029, true));
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(soitable_newsoitable_aspx @__ctrl) {
            // Title and MasterPageFile are set first, before any content template is registered.
            // MasterPageFile must be set no later than the page's PreInit stage.
            @__ctrl.Title = "New SOI Build";
            @__ctrl.MasterPageFile = "~/Header.Master";
            this.InitializeCulture();
            // Builders are keyed by placeholder IDs in ~/Header.Master, so "head" and
            // "ContentPlaceHolder1" must match those placeholders. The delegates run only when the
            // master instantiates its content.
            this.AddContentTemplate("head", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("ContentPlaceHolder1", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Only whitespace sits outside the content templates; every visible element comes
            // through the two registered builders.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Has to precede __BuildControlTree, because the ContentPlaceHolder1 builder reads its
            // literal slices from this resource.
            this.SetStringResourcePointer(ASP.soitable_newsoitable_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.soitable_newsoitable_aspx.@__fileDependencies);
            // Enables request validation, so posted values such as rowindex and newrow are checked
            // when first read from the request collections.
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns a fixed constant, different from the value returned by the getmediatype and
            // newlesson pages.
            return -707920227;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // No handling of its own is added; the base page runs the whole request life cycle.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
