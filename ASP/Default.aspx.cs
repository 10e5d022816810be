/*
 * Serves the sign-in page at ~/Default.aspx by building its control tree on top of its code-behind
 * base class and passing each request to the base page pipeline. The first constructed instance
 * loads the string resource and file-dependency list into static fields, and every later instance
 * reuses them. FrameworkInitialize then points the page at that resource, builds the tree and
 * registers the dependency. The tree is an inline doctype literal, a head holding a title and
 * three links, and the remaining markup sliced from the resource. It also turns on request
 * validation.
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
    /// default_aspx
    /// </summary>
    /// <remarks>
    ///Auto generated class.
    ///</remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public partial class default_aspx : global::PELVOZA.Default, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor run. It guards the one-time loading of the two static
        /// fields below, which every instance of this page type shares.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Opaque handle to the page's stored markup text. FrameworkInitialize hands it to
        /// SetStringResourcePointer so that CreateResourceBasedLiteralControl can cut text out of
        /// it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the single "~/Default.aspx" dependency, added to each instance in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public default_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Default.aspx";
            // Only the first instance takes this branch; later instances skip both the resource
            // read and the dependency wrapping.
            if ((global::ASP.default_aspx.@__initialized == false)) {
                global::ASP.default_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string [1];
                dependencies[0] = "~/Default.aspx";
                global::ASP.default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.default_aspx.@__initialized = true;
            }
            // ScriptTimeout is measured in seconds, so 30,000,000 s is about 347 days (30,000,000
            // / 86,400 ≈ 347.2). It is set on every construction, not only the first.
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Typed view of the current request's profile. The cast throws InvalidCastException if
        /// Context.Profile is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Read from Context on each access, so it returns the application instance serving the
        /// current request.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
          // If an activator is registered with HttpRuntime, the title is requested from it so a
          // container can supply the instance. Otherwise a plain HtmlTitle is created.
          global::System.IServiceProvider isp = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				@__ctrl = ((global::System.Web.UI.HtmlControls.HtmlTitle)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlTitle))));
			}
            else {
				@__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
			}
						global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
						// The fixed sign-in text is the title's only child, so it renders between
						// the title tags.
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
						((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "shortcut icon");
						// Page-relative path, resolved by the browser against the folder that
						// holds the page.
						@__ctrl.Href = "images/favicon.ico";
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
						// Page-relative like the favicon link; this is the page's own stylesheet.
						@__ctrl.Href = "styles/loginstyle.css";
						return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlLink @__BuildControl__control6() {
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl;
           global::System.IServiceProvider isp = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				@__ctrl = ((global::System.Web.UI.HtmlControls.HtmlLink)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlLink))));
			}
            else {
				@__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
			}
						((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
						// Pulls the Bootstrap Icons stylesheet from a public CDN, so icon
						// rendering depends on that host being reachable from the browser.
						@__ctrl.Href = "https://cdn.jsdelivr.net/npm/bootstrap-icons@1.3.0/font/bootstrap-icons.css";
						return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            // The head is created directly, without the activator path the child controls use.
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            #line 3 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Default.aspx"

            #line default
            #line hidden
            // Children are built and attached in markup order: title, favicon, page stylesheet,
            // icon stylesheet. Reordering these calls reorders the tags in the rendered head.
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.@__BuildControl__control3();

            #line default
            #line hidden
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);

            #line 4 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Default.aspx"
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl2 = this.@__BuildControl__control4();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl2);

            #line 5 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Default.aspx"
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl3 = this.@__BuildControl__control5();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl3);

            #line 6 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Default.aspx"
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlLink @__ctrl4 = this.@__BuildControl__control6();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl4);

            #line 7 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Default.aspx"
            // Last part of the head, cut from the string resource at offset 4346 with length 1029
            // and the ASCII-only flag set. The slice ends at 4346 + 1029 = 5375, exactly where the
            // slice below begins, so the two cover one continuous span.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(4346, 1029, true));
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(default_aspx @__ctrl) {
            // Runs before any control is created, so culture settings from the base page are in
            // place while the tree is built.
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            #line 1 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Default.aspx"
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n"));
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.@__BuildControl__control2();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);

            #line 10 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\Default.aspx"
            // Everything after the head, cut from offset 5375 with length 1851, which covers
            // characters 5375 through 7225. This only works because SetStringResourcePointer has
            // already run.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(5375, 1851, true));
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must come before __BuildControlTree, because both resource-based literals read from
            // the pointer set here.
            this.SetStringResourcePointer(global::ASP.default_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Ties this instance to ~/Default.aspx so that edits to that file count as a
            // dependency change.
            this.AddWrappedFileDependencies(global::ASP.default_aspx.@__fileDependencies);
            // Enables request validation. Form, query string and cookie values are then checked
            // when first read, and a failing value raises HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed value for this page type, which the Page base uses when checking that posted
            // view state belongs to this page.
            return -765733690;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Adds nothing; the whole request lifecycle runs in the base Page.ProcessRequest.
            base.ProcessRequest(context);
        }
    }
}
