/*
 * Serves the page at "~/Default - Original.aspx" on the same code-behind base class as the sign-in
 * page, with a head holding a title and two stylesheet links and no favicon. Static fields cache
 * the string resource and wrapped dependency, and they are filled only by the first constructed
 * instance. FrameworkInitialize sets the resource pointer, builds the tree and adds the
 * dependency. It then enables request validation. Markup outside the head controls comes from two
 * adjacent slices of the resource.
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
    /// default___original_aspx
    /// </summary>
    /// <remarks>
    ///Auto generated class.
    ///</remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public partial class default___original_aspx : global::PELVOZA.Default, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true after the first constructor loads the shared resource and dependency
        /// fields; it is never reset.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Markup text handle, later given to SetStringResourcePointer so the resource-based
        /// literals can read their slices.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency on the page's own .aspx file, shared by all instances.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public default___original_aspx() {
            string[] dependencies;
            // The path contains spaces exactly as the file name does; the dependency below uses
            // the same string.
            this.AppRelativeVirtualPath = "~/Default - Original.aspx";
            if ((global::ASP.default___original_aspx.@__initialized == false)) {
                global::ASP.default___original_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string [1];
                dependencies[0] = "~/Default - Original.aspx";
                global::ASP.default___original_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.default___original_aspx.@__initialized = true;
            }
            // In seconds: 30,000,000 s is roughly 347 days. It is reassigned for every new
            // instance.
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Casts Context.Profile to DefaultProfile; any other profile type makes this getter throw
        /// InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            // An activator registered on HttpRuntime takes precedence over direct construction of
            // the title.
            global::System.IServiceProvider isp = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				@__ctrl = ((global::System.Web.UI.HtmlControls.HtmlTitle)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlTitle))));
			}
            else {
				@__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
			}
						global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
						// The title's sole child is fixed sign-in text, rendered inside the title
						// element.
						@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("SYNOLOR Sign In"));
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
						// Root-relative href, so it resolves from the site root whatever folder
						// the page is in. The sign-in page instead uses a page-relative path.
						@__ctrl.Href = "/styles/loginstyle.css";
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
						// The icon stylesheet is fetched from a public CDN at request time in the
						// browser.
						@__ctrl.Href = "https://cdn.jsdelivr.net/npm/bootstrap-icons@1.3.0/font/bootstrap-icons.css";
						return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            // Built without the activator, unlike its children.
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            #line 3 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Default - Original.aspx"

            #line default
            #line hidden
            // The title is attached first, then the two links, which fixes their order in the
            // rendered head.
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.@__BuildControl__control3();

            #line default
            #line hidden
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);

            #line 4 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Default - Original.aspx"
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl2 = this.@__BuildControl__control4();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl2);

            #line 5 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Default - Original.aspx"
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl3 = this.@__BuildControl__control5();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl3);

            #line 6 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Default - Original.aspx"
            // Closes the head with the resource slice starting at offset 0 with length 898, marked
            // ASCII-only. It ends at 0 + 898 = 898.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(0, 898, true));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(default___original_aspx @__ctrl) {
            // Culture is initialized before any child control exists.
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            #line 1 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Default - Original.aspx"
            // Inline doctype and opening html tag, placed before the head.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n"));
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.@__BuildControl__control2();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);

            #line 9 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Default - Original.aspx"
            // Remainder of the page, starting at offset 898 where the head slice stopped, with
            // length 1761, which covers characters 898 through 2658.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(898, 1761, true));
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Has to run before the tree is built, since both resource-based literals read through
            // this pointer.
            this.SetStringResourcePointer(global::ASP.default___original_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Registers the .aspx file as a dependency of this instance.
            this.AddWrappedFileDependencies(global::ASP.default___original_aspx.@__fileDependencies);
            // Turns on request validation for form, query string and cookie values.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed per-type value used by the Page base in view-state checks.
            return 1060532640;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Passes the request straight to the base page lifecycle.
            base.ProcessRequest(context);
        }
    }
}
