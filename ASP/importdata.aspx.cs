/*
 * Serves ~/importdata.aspx, a page with one form holding a file picker and an Upload button whose
 * click is routed to the base class's Upload handler. Unlike the resource-backed pages, all of its
 * markup is inline literals, so it keeps no string resource and caches only the wrapped dependency
 * in a static field. FrameworkInitialize builds the tree, adds the dependency and enables request
 * validation. The tree is a doctype literal, a head with an empty title, body text, the form and
 * the closing tags. Building the form also assigns the base class's form1 and FileUpload1 fields,
 * which is how the handler reaches the posted file.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
	/// <summary>
    /// importdata_aspx
    /// </summary>
    /// <remarks>
    ///Auto generated class.
    ///</remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public partial class importdata_aspx : global::PELVOZA.importdata, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor so the dependency below is wrapped only once per type.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency on ~/importdata.aspx, shared across instances.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public importdata_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/importdata.aspx";
            // There is no resource to read here, so the one-time work is only the dependency
            // wrapping.
            if ((global::ASP.importdata_aspx.@__initialized == false)) {
                dependencies = new string [1];
                dependencies[0] = "~/importdata.aspx";
                global::ASP.importdata_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.importdata_aspx.@__initialized = true;
            }
            // 30,000,000 seconds, about 347 days, reassigned for every new instance.
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Throws InvalidCastException if the request's profile is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Returns the application instance for the current request, read from Context each time.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
           // The title comes from the activator when one is registered, otherwise from new.
           global::System.IServiceProvider isp = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				@__ctrl = ((global::System.Web.UI.HtmlControls.HtmlTitle)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlTitle))));
			}
            else {
				@__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
			}
						// No child is added, so the title renders empty.
						return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            // Created directly rather than through the activator.
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            #line 1 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\importdata.aspx"

            #line default
            #line hidden
            // The head's only child is the empty title.
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.@__BuildControl__control3();

            #line default
            #line hidden
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);

            #line 2 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\importdata.aspx"
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.FileUpload @__BuildControlFileUpload1() {
            global::System.Web.UI.WebControls.FileUpload @__ctrl;
          global::System.IServiceProvider isp = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				@__ctrl = ((global::System.Web.UI.WebControls.FileUpload)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.FileUpload))));
			}
            else {
				@__ctrl = new global::System.Web.UI.WebControls.FileUpload();
			}
						// Assigned before the ID and skin are applied; the field and the tree both
						// refer to this same instance.
						this.FileUpload1 = @__ctrl;
            // Applies any theme skin for FileUpload to this control, using the page's theme.
            @__ctrl.ApplyStyleSheetSkin(this);
            // The fixed ID "FileUpload1" keeps the posted field name stable between renders, which
            // lets the posted file be matched to this control on postback.
            @__ctrl.ID = "FileUpload1";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button @__BuildControl__control4() {
            global::System.Web.UI.WebControls.Button @__ctrl;
         global::System.IServiceProvider isp = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				@__ctrl = ((global::System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Button))));
			}
            else {
				@__ctrl = new global::System.Web.UI.WebControls.Button();
			}
						@__ctrl.ApplyStyleSheetSkin(this);
						@__ctrl.Text = "Upload";
						// Removing before adding means the handler is attached once even if this
						// builder runs again on the same instance.
						@__ctrl.Click -= new global::System.EventHandler(this.Upload);
						@__ctrl.Click += new global::System.EventHandler(this.Upload);
						return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlform1() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
         global::System.IServiceProvider isp = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				@__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
			}
            else {
				@__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
			}
            this.form1 = @__ctrl;
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // With the ID "form1", the form renders with that id, and the Upload button posts back
            // through it.
            @__ctrl.ID = "form1";
						@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n        <div>\r\n            "));

            #line 7 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\importdata.aspx"
            
            #line default
            #line hidden
            // Built after the opening div literal so the picker renders inside that div, ahead of
            // the button.
            global::System.Web.UI.WebControls.FileUpload @__ctrl1 = this.@__BuildControlFileUpload1();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n            "));

            #line 8 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\importdata.aspx"
            
            #line default
            #line hidden
            // The button follows the picker, so the rendered order is picker then Upload.
            global::System.Web.UI.WebControls.Button @__ctrl2 = this.@__BuildControl__control4();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n        </div>\r\n    "));
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(importdata_aspx @__ctrl) {
            // Culture is initialized before building begins.
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            #line 1 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\importdata.aspx"
            // Doctype and opening html tag.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n"));
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.@__BuildControl__control2();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);

            #line 3 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\importdata.aspx"
            // Opens the body before the form is attached.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n<body>\r\n    "));
            
            #line default
            #line hidden
            // The form and its children are built in one call and attached as a single subtree.
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.@__BuildControlform1();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl2);

            #line 12 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\importdata.aspx"
            // Closing body and html tags end the tree.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // No SetStringResourcePointer call precedes this, because every literal in the tree is
            // inline.
            this.@__BuildControlTree(this);
            // Registers ~/importdata.aspx as this instance's dependency.
            this.AddWrappedFileDependencies(global::ASP.importdata_aspx.@__fileDependencies);
            // Enables request validation, which includes the posted form values from the upload.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed per-type value used by the Page base for view-state checks.
            return 1271311717;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Runs the standard base page lifecycle with no additions.
            base.ProcessRequest(context);
        }
    }
}
