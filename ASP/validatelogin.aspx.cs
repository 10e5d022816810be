/*
 * Serves ~/validatelogin.aspx: a page whose markup is only a doctype, a head with an empty title
 * and a form holding an empty div. Anything it does for a request happens in its code-behind base
 * class. The first instance caches the string resource and wrapped dependency in static fields.
 * FrameworkInitialize sets the resource pointer, builds the tree from inline literals, registers
 * the dependency and enables request validation. Building the form also assigns the base class's
 * form1 field.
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
    /// validatelogin_aspx
    /// </summary>
    /// <remarks>
    ///Auto generated class.
    ///</remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public partial class validatelogin_aspx : global::PELVOZA.validatelogin, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Guards the one-time load of the shared static fields.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Markup text handle read once per type and passed to SetStringResourcePointer on every
        /// instance.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped dependency on ~/validatelogin.aspx, shared by all instances.
        /// </summary>
        private static object @__fileDependencies;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public validatelogin_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/validatelogin.aspx";
            if ((global::ASP.validatelogin_aspx.@__initialized == false)) {
                global::ASP.validatelogin_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string [1];
                dependencies[0] = "~/validatelogin.aspx";
                global::ASP.validatelogin_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.validatelogin_aspx.@__initialized = true;
            }
            // In seconds, so about 347 days (30,000,000 / 86,400); it is set on each construction.
            this.Server.ScriptTimeout = 30000000;
        }

        /// <summary>
        /// Throws InvalidCastException if Context.Profile is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Looked up on Context each time it is read.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
           // Uses the activator when registered, otherwise constructs the title directly.
           global::System.IServiceProvider isp = global::System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				@__ctrl = ((global::System.Web.UI.HtmlControls.HtmlTitle)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlTitle))));
			}
            else {
				@__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
			}
						// The title has no children, so it renders empty.
						return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            // Created directly, outside the activator path.
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl = new global::System.Web.UI.HtmlControls.HtmlHead("head");
            #line 1 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\validatelogin.aspx"

            #line default
            #line hidden
            // The empty title is the head's only child.
            global::System.Web.UI.HtmlControls.HtmlTitle @__ctrl1 = this.@__BuildControl__control3();

            #line default
            #line hidden
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);

            #line 2 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\validatelogin.aspx"
            
            #line default
            #line hidden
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
            // Assigned so the base class can reach the form through form1.
            this.form1 = @__ctrl;
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // The ID "form1" is what the form renders as its id.
            @__ctrl.ID = "form1";
						@__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n        <div>\r\n        </div>\r\n    "));
						return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(validatelogin_aspx @__ctrl) {
            // Culture is initialized before any control is built.
            this.InitializeCulture();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));

            #line 1 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\validatelogin.aspx"
            // Doctype and opening html tag as an inline literal.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n"));
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlHead @__ctrl1 = this.@__BuildControl__control2();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl1);

            #line 4 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\validatelogin.aspx"
            // Opens the body before the form.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n<body>\r\n    "));
            
            #line default
            #line hidden
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.@__BuildControlform1();

            #line default
            #line hidden
            @__parser.AddParsedSubObject(@__ctrl2);

            #line 10 "C:\xampp\htdocs\SYNOLOR WEB LANG\SYNOLOR WEB PROJECT (C#)\validatelogin.aspx"
            // Closing body and html tags end the tree.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n</body>\r\n</html>\r\n"));
            
            #line default
            #line hidden
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the page at the shared resource before the tree is built.
            this.SetStringResourcePointer(global::ASP.validatelogin_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            // Ties this instance to changes in ~/validatelogin.aspx.
            this.AddWrappedFileDependencies(global::ASP.validatelogin_aspx.@__fileDependencies);
            // Turns on request validation for form, query string and cookie values.
            this.Request.ValidateInput();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Fixed per-type value used by the Page base when checking posted view state.
            return -1616687229;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Delegates entirely to the base page lifecycle.
            base.ProcessRequest(context);
        }
    }
}
