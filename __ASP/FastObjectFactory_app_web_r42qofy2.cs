/*
 * Creates fresh instances of the site's page and master types, one static method per type, each
 * returned as object. Every method first checks HttpRuntime.WebObjectActivator. If one is
 * registered, the instance is requested from it by type; otherwise the type's parameterless
 * constructor runs. The constructors of the page types in turn load their shared static data on
 * first use.
 */
namespace __ASP {
    using System;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_r42qofy2
    /// </summary>
    internal class FastObjectFactory_app_web_r42qofy2 {
        
        /// <summary>
        /// Private and empty, so the class cannot be instantiated and serves only as a holder for
        /// the static creation methods.
        /// </summary>
        private FastObjectFactory_app_web_r42qofy2() {
        }
        
        /// <summary>
        /// Returns a new importdata page. When an activator is registered, its GetService result is
        /// returned as is, with no fallback to new.
        /// </summary>
        private static object Create_ASP_importdata_aspx() {
            System.IServiceProvider isp = System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				return isp.GetService(typeof(ASP.importdata_aspx));
			}
            else {
				return new ASP.importdata_aspx();
			}
        }
        
        /// <summary>
        /// Same pattern for the sendforgotpassword page type: the activator if present, otherwise
        /// direct construction.
        /// </summary>
        private static object Create_ASP_sendforgotpassword_aspx() {
            System.IServiceProvider isp = System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				return isp.GetService(typeof(ASP.sendforgotpassword_aspx));
			}
            else {
				return new ASP.sendforgotpassword_aspx();
			}
        }
        
        /// <summary>
        /// Creates the "Default - Original" page, whose first construction fills that type's static
        /// resource fields.
        /// </summary>
        private static object Create_ASP_default___original_aspx() {
            System.IServiceProvider isp = System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				return isp.GetService(typeof(ASP.default___original_aspx));
			}
            else {
				return new ASP.default___original_aspx();
			}
        }
        
        /// <summary>
        /// Activator-first creation of the getregisterdata page type.
        /// </summary>
        private static object Create_ASP_getregisterdata_aspx() {
            System.IServiceProvider isp = System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				return isp.GetService(typeof(ASP.getregisterdata_aspx));
			}
            else {
				return new ASP.getregisterdata_aspx();
			}
        }
        
        /// <summary>
        /// Activator-first creation of the logout page type.
        /// </summary>
        private static object Create_ASP_logout_aspx() {
            System.IServiceProvider isp = System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				return isp.GetService(typeof(ASP.logout_aspx));
			}
            else {
				return new ASP.logout_aspx();
			}
        }
        
        /// <summary>
        /// Creates the validatelogin page through the activator if one is registered.
        /// </summary>
        private static object Create_ASP_validatelogin_aspx() {
            System.IServiceProvider isp = System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				return isp.GetService(typeof(ASP.validatelogin_aspx));
			}
            else {
				return new ASP.validatelogin_aspx();
			}
        }
        
        /// <summary>
        /// Activator-first creation of the forgotpassword page type.
        /// </summary>
        private static object Create_ASP_forgotpassword_aspx() {
            System.IServiceProvider isp = System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				return isp.GetService(typeof(ASP.forgotpassword_aspx));
			}
            else {
				return new ASP.forgotpassword_aspx();
			}
        }
        
        /// <summary>
        /// Creates the sign-in page; the first call triggers its one-time static initialization.
        /// </summary>
        private static object Create_ASP_default_aspx() {
            System.IServiceProvider isp = System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				return isp.GetService(typeof(ASP.default_aspx));
			}
            else {
				return new ASP.default_aspx();
			}
        }
        
        /// <summary>
        /// Same pattern for a master page type rather than a page.
        /// </summary>
        private static object Create_ASP_header_master() {
            System.IServiceProvider isp = System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				return isp.GetService(typeof(ASP.header_master));
			}
            else {
				return new ASP.header_master();
			}
        }
        
        /// <summary>
        /// Creates the sign-up page, preferring the registered activator.
        /// </summary>
        private static object Create_ASP_register_aspx() {
            System.IServiceProvider isp = System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				return isp.GetService(typeof(ASP.register_aspx));
			}
            else {
				return new ASP.register_aspx();
			}
        }
        
        /// <summary>
        /// Activator-first creation of the querytest page type.
        /// </summary>
        private static object Create_ASP_querytest_aspx() {
            System.IServiceProvider isp = System.Web.HttpRuntime.WebObjectActivator;
            if ((isp != null)) {
				return isp.GetService(typeof(ASP.querytest_aspx));
			}
            else {
				return new ASP.querytest_aspx();
			}
        }
    }
}
