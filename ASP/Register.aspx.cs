/*
 * Serves the sign-up page at ~/Register.aspx on its own code-behind base class. Its head holds a
 * title and two stylesheet links. The first instance caches the string resource and wrapped
 * dependency in static fields for all instances. FrameworkInitialize points the page at that
 * resource before building the tree, because the last part of the head and the rest of the page
 * are sliced from it. It then adds the dependency and enables request validation.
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
    /// register_aspx
    /// </summary>
    /// <remarks>
    ///Auto generated class.
    ///</remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public partial class register_aspx : global::PELVOZA.Register, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time fill of the two static fields below; later constructions skip it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Handle to the page's stored markup, read once and shared by every instance.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency on ~/Register.aspx, added to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public register_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Register.aspx";
            if ((global::ASP.register_aspx.@__initialized == false)) {
                global::ASP.register_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string [1];
                dependencies[0] = "~/Register.aspx";
                global::ASP.register_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.register_aspx.@__initialized = true;
            }
            // The value is in seconds, so about 347 days (30,000,000 / 86,400). It is set on each
            // construction.
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Casting Context.Profile to DefaultProfile throws InvalidCastException when the profile
        /// is of another type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Fetched from Context each time, so it reflects the current request.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
           // Uses the registered activator when there is one, otherwise news up the title
           // directly.
           global::System.IServiceProvider isp = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				@__ctrl = ((global::System.Web.UI.HtmlControls.HtmlTitle)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlTitle))));
			}
            else {
				@__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
			}
						global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
						// The sign-up text is the title's only child.
						@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("SYNOLOR Sign Up"));
						return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control4() {
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            global::System.IServiceProvider isp = global::System.Web.HttpRuntime.WebObjectActivator;
        			if ((isp != null)) {
				@__ctrl = ((global::System.Web.UI.HtmlControls.HtmlLink)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlLink))));
			}
            else {
				@__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
			}
						((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
						// Page-relative stylesheet path, resolved by the browser from the page's
						// folder.
						@__ctrl.Href = "styles/loginstyle.css";
						return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control5() {
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
           global::System.IServiceProvider isp = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				@__ctrl = ((global::System.Web.UI.HtmlControls.HtmlLink)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlLink))));
			}
            else {
				@__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
			}
						((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
						// Icon stylesheet served from a public CDN.
						@__ctrl.Href = "https://cdn.jsdelivr.net/npm/bootstrap-icons@1.3.0/font/bootstrap-icons.css";
						return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            // The head itself bypasses the activator.
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            #line 3 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Register.aspx"

            #line default
            #line hidden
            // Title, page stylesheet, then icon stylesheet: this call order is the tag order in
            // the rendered head.
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.@__BuildControl__control3();

            #line default
            #line hidden
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);

            #line 4 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Register.aspx"
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl2 = this.@__BuildControl__control4();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl2);

            #line 5 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Register.aspx"
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl3 = this.@__BuildControl__control5();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl3);

            #line 6 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Register.aspx"
            // Resource slice at offset 10929 with length 2787, ending at 10929 + 2787 = 13716. The
            // ASCII-only flag is false here, marking the slice as possibly holding non-ASCII text.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(10929, 2787, false));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(register_aspx @__ctrl) {
            // Culture is set up before controls are created.
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            #line 1 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Register.aspx"
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n"));
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.@__BuildControl__control2();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);

            #line 9 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Register.aspx"
            // Continues at offset 13716, exactly where the head slice ended, for 4998 characters,
            // so it covers 13716 through 18713, flagged ASCII-only.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(13716, 4998, true));
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must precede __BuildControlTree, or the two resource-based literals would have no
            // text to read.
            this.SetStringResourcePointer(global::ASP.register_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Makes edits to ~/Register.aspx count as a dependency change for this instance.
            this.AddWrappedFileDependencies(global::ASP.register_aspx.@__fileDependencies);
            // Request validation is switched on before any handler reads posted values.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed type value used by the Page base when validating view state.
            return 1060532640;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Adds nothing beyond the base page lifecycle.
            base.ProcessRequest(context);
        }
    }
}
