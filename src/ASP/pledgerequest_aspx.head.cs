/*
 * Builds the head and the upper body of the pledge request page as a tree of server controls. Each
 * builder method creates one control, sets its properties, reports the control to an optional
 * tracing helper and returns it to whichever builder adds it as a child. The head builder adds six
 * children in a fixed order and installs a render delegate. That delegate renders those children
 * by index and writes three script tags between them. Shared per-type state, a string resource and
 * a file-dependency list guarded by a flag, is filled once by the constructor. The remaining
 * builders produce literal markup, three tab buttons and a search box with its button, plus a
 * hidden field, a script manager and the header row of the holdings table.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///pledgerequest_aspx class.
    ///</summary>
    ///<remarks>
    ///Generated class.
    ///</remarks>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public partial class pledgerequest_aspx : global::PledgeRequest, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so one value serves every instance of this page type in the application domain.
        /// Once it is true, later constructors skip the resource read and the dependency setup
        /// entirely.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Typed as object and filled from ReadStringResource. Nothing in this class looks inside
        /// it; it is only stored for the page framework.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Holds whatever GetWrappedFileDependencies returns for the two virtual paths listed in
        /// the constructor, stored as object.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        ///pledgerequest_aspx constructor.
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public pledgerequest_aspx() {
            // Only the one-time block below uses this local; on later constructions it stays
            // unassigned.
            string[] dependencies;
            // The leading ~ stands for the application root, so the path holds under any virtual
            // directory. It is set on every instance, not only the first.
            this.AppRelativeVirtualPath = "~/PledgeRequest.aspx";
            // The shared string resource and file-dependency list are built once per application
            // domain. Later instances reuse them. The flag is set last, so an instance that sees
            // it true also sees both fields filled.
            if ((global::ASP.pledgerequest_aspx.@__initialized == false)) {
                // ReadStringResource must run before any render code that writes from the shared
                // string resource.
                global::ASP.pledgerequest_aspx.@__stringResource = this.ReadStringResource();
                // The array is sized to exactly two entries. Adding a third path without growing
                // it would throw IndexOutOfRangeException on the first request.
                dependencies = new string[2];
                dependencies[0] = "~/PledgeRequest.aspx";
                dependencies[1] = "~/PledgeRequest.aspx.cs";
                // The dependency list names both the markup and the code-behind file. Editing
                // either one invalidates the cached page type.
                global::ASP.pledgerequest_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.pledgerequest_aspx.@__initialized = true;
            }
            // ScriptTimeout is in seconds, so 30000000 allows about 347 days (30000000 / 86400).
            // In practice a request from this page is not cut off by the script timeout. ASP.NET
            // applies this limit only when debug compilation is off.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Creates the charset meta tag, which becomes child 0 of the head. SetAttribute writes the
        /// attribute under the exact name given, as if it had been written in markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            // The control is created with new: Mono's System.Web has no WebObjectActivator.
            // Every control builder below follows the same rule.
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("charset", "utf-8");
            // The trace data pairs the built control with its place in the page markup. It is used
            // only when a tracing helper is present.
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    409,
                    22,
                    false};
            // Called after every property is set, so the tracing helper receives the finished
            // control, never a half-configured one.
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Type.GetType is called with throwOnError false. When the tracing assembly is not loaded
        /// it returns null instead of throwing, and the page renders with no tracing.
        /// </summary>
        private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName) {
            // This uses the overload with throwOnError and ignoreCase. The second false makes the
            // type-name match case-sensitive, and the full assembly-qualified name pins the exact
            // assembly identity that must be loadable.
            System.Type type = System.Type.GetType("Microsoft.WebTools.BrowserLink.Runtime.WebForms.TraceHelpers, Microsoft.WebTools.BrowserLink.Tracing, Version=16.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
            if ((type != null)) {
                // GetMethod returns null when the helper name does not exist. The wrappers below
                // then skip the call.
                return type.GetMethod(helperName);
            }
            // A null result leaves the caller to treat tracing as unavailable; the wrappers below
            // check for null before every call.
            return null;
        }
        
        /// <summary>
        /// This is a no-op when the helper method was not resolved, so tracing never affects page
        /// output.
        /// </summary>
        private void __PageInspector_SetTraceData(object[] parameters) {
            // Invoke is given a null target, so the resolved helper has to be a static method. The
            // parameter array is passed as its argument list, so element count, order and types
            // must match the helper's parameters.
            if ((global::ASP.pledgerequest_aspx.@__PageInspector_SetTraceDataMethod != null)) {
                // There is no catch here. An exception thrown inside the helper reaches the caller
                // wrapped in TargetInvocationException and ends the current build or render.
                global::ASP.pledgerequest_aspx.@__PageInspector_SetTraceDataMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Opens a traced span of output. The render delegate calls it with the writer, the page's
        /// virtual path, two integers and a boolean, and pairs each call with the EndRenderTracing
        /// after the following write.
        /// </summary>
        private void __PageInspector_BeginRenderTracing(object[] parameters) {
            if ((global::ASP.pledgerequest_aspx.@__PageInspector_BeginRenderTracingMethod != null)) {
                global::ASP.pledgerequest_aspx.@__PageInspector_BeginRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Closes the span opened by the most recent BeginRenderTracing and takes only the writer.
        /// Keep Begin and End calls paired when adding writes.
        /// </summary>
        private void __PageInspector_EndRenderTracing(object[] parameters) {
            if ((global::ASP.pledgerequest_aspx.@__PageInspector_EndRenderTracingMethod != null)) {
                global::ASP.pledgerequest_aspx.@__PageInspector_EndRenderTracingMethod.Invoke(null, parameters);
            }
        }
        
        /// <summary>
        /// Creates the X-UA-Compatible meta, child 1 of the head. http-equiv goes through
        /// SetAttribute while Content uses the property; both render as attributes of the same tag.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "X-UA-Compatible");
            // The IE=edge content asks Internet Explorer to use its newest document mode instead
            // of a compatibility mode.
            @__ctrl.Content = "IE=edge";
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    437,
                    53,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the viewport meta, child 2 of the head. The Name property is used here instead
        /// of SetAttribute, which gives the same name attribute in the output.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta @__BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlMeta();
            @__ctrl.Name = "viewport";
            // The viewport content is sent to the browser exactly as written here.
            @__ctrl.Content = "width=device-width, initial-scale=1.0";
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    496,
                    69,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the title element, child 3 of the head. No text is set in this builder, so
        /// unless code assigns a title before render, an empty title element is written.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlTitle @__BuildControl__control6() {
            System.Web.UI.HtmlControls.HtmlTitle @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTitle();
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    893,
                    15,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first per-product stylesheet link, child 4 of the head. Only rel and type
        /// are set here, so the stylesheet loads only once an href is assigned through the
        /// cssPerProduct field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControlcssPerProduct() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            // The field is assigned as soon as the control exists, so code-behind can reach
            // cssPerProduct while the page is being built.
            this.cssPerProduct = @__ctrl;
            // With an ID the link renders an id attribute and can also be located with FindControl
            // on the head.
            @__ctrl.ID = "cssPerProduct";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    950,
                    75,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Same shape as cssPerProduct and child 5 of the head. It renders right after
        /// cssPerProduct, so at equal selector specificity its rules win over those of the first
        /// link.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlLink @__BuildControlstylePerProduct() {
            System.Web.UI.HtmlControls.HtmlLink @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlLink();
            // Assigned before ID is set, just as in the other builders that keep a field.
            this.stylePerProduct = @__ctrl;
            @__ctrl.ID = "stylePerProduct";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("rel", "stylesheet");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text/css");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    1031,
                    77,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds all six head children first and then hands them to the head through
        /// IParserAccessor, the same route markup parsing uses. The call order alone fixes the
        /// child indexes that the render delegate relies on.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead @__BuildControl__control2() {
            // The head is built with the tag name "head". A HtmlHead must exist for the page to
            // change the title or add header controls at run time.
            System.Web.UI.HtmlControls.HtmlHead @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            System.Web.UI.HtmlControls.HtmlMeta @__control3 = this.@__BuildControl__control3();
            // One cast is reused for all six adds. AddParsedSubObject appends each control to the
            // head's Controls collection in call order.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__control3);
            System.Web.UI.HtmlControls.HtmlMeta @__control4 = this.@__BuildControl__control4();
            @__parser.AddParsedSubObject(@__control4);
            System.Web.UI.HtmlControls.HtmlMeta @__control5 = this.@__BuildControl__control5();
            @__parser.AddParsedSubObject(@__control5);
            System.Web.UI.HtmlControls.HtmlTitle @__control6 = this.@__BuildControl__control6();
            @__parser.AddParsedSubObject(@__control6);
            // The local names here do not follow position; index 4 comes only from this being the
            // fifth AddParsedSubObject call.
            System.Web.UI.HtmlControls.HtmlLink @__control10 = this.@__BuildControlcssPerProduct();
            @__parser.AddParsedSubObject(@__control10);
            System.Web.UI.HtmlControls.HtmlLink @__control11 = this.@__BuildControlstylePerProduct();
            @__parser.AddParsedSubObject(@__control11);
            // With a render delegate set, the head no longer renders its children itself. Only the
            // children this method renders, and the literal script markup it writes between them,
            // reach the output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control2));
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    382,
                    21,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Replaces the head's default child rendering with this fixed sequence: three metas, then
        /// three script tags, the title, a literal HTML comment and the two stylesheet links.
        /// parameterContainer is the head itself, because the delegate was installed on it.
        /// </summary>
        private void @__Render__control2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Closes a trace span that was opened before this delegate runs, mirroring the Begin
            // left open at the end of this method, so spans stay balanced across controls.
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            // Render reaches the head children by position. Index 0 is the charset meta, 1 is
            // X-UA-Compatible, 2 is the viewport, 3 is the title, 4 is cssPerProduct and 5 is
            // stylePerProduct. This follows the AddParsedSubObject order in
            // __BuildControl__control2. Inserting or reordering a child there shifts every index
            // here.
            parameterContainer.Controls[0].RenderControl(__w);
            parameterContainer.Controls[1].RenderControl(__w);
            parameterContainer.Controls[2].RenderControl(__w);
            // Each literal or JSFolder write below sits between a Begin and an End. Removing
            // either half leaves the spans around neighbouring writes unmatched.
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/OdinWebCommon/PledgeRequest.aspx",
                        565,
                        127,
                        true});
            // The script tags are written between the viewport meta and the title. They end up in
            // the head after the three meta tags.
            __w.Write("\r\n    <!-- BT-108384_BT-118401_DevUserA_17Nov2023_Un-Pledge CDSL NSDL - Aero <s> -->\r\n" +
                    "    <script type=\"text/javascript\" src=\"");
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            // The last trace argument is false around every JSFolder write and true around the
            // literal text writes. Keep that pattern when adding writes.
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/OdinWebCommon/PledgeRequest.aspx",
                        692,
                        13,
                        false});
            // JSFolder is concatenated directly with the file name and is not encoded. It must end
            // with a path separator. For example, "/js/" gives "/js/jquery.js", but "/js" would
            // give "/jsjquery.js".
            __w.Write(global::FT.BasePageUI.JSFolder);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/OdinWebCommon/PledgeRequest.aspx",
                        705,
                        62,
                        true});
            // jquery.js is emitted before jquery.simplemodal.js. A jQuery plugin needs jQuery
            // already loaded when its file runs. Keep this order if scripts are added.
            __w.Write("jquery.js\"></script>\r\n    <script type=\"text/javascript\" src=\"");
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/OdinWebCommon/PledgeRequest.aspx",
                        767,
                        13,
                        false});
            // This is the second of three identical JSFolder writes. Every script src is JSFolder
            // followed by a fixed file name, so changing JSFolder moves all three scripts
            // together.
            __w.Write(global::FT.BasePageUI.JSFolder);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/OdinWebCommon/PledgeRequest.aspx",
                        780,
                        74,
                        true});
            // One write closes the previous src attribute and opens the next script tag. The
            // JSFolder write that follows must come straight after it to fill the open src value.
            __w.Write("jquery.simplemodal.js\"></script>\r\n    <script type=\"text/javascript\" src=\"");
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/OdinWebCommon/PledgeRequest.aspx",
                        854,
                        13,
                        false});
            // This is the third JSFolder prefix, completed by the Pledge.js write below.
            __w.Write(global::FT.BasePageUI.JSFolder);
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/OdinWebCommon/PledgeRequest.aspx",
                        867,
                        26,
                        true});
            // Pledge.js is loaded last, after jQuery and the modal plugin.
            __w.Write("Pledge.js\"></script>\r\n    ");
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            // Index 3 is the title. Rendering it only after the scripts places the title element
            // below the three script tags in the output.
            parameterContainer.Controls[3].RenderControl(__w);
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/OdinWebCommon/PledgeRequest.aspx",
                        908,
                        42,
                        true});
            // This is an HTML comment, not a server comment, so it is sent to the browser as it
            // stands along with the surrounding whitespace.
            __w.Write(" \r\n    <!--Productwise css upload-->\r\n    ");
            this.__PageInspector_EndRenderTracing(new object[] {
                        __w});
            // Both per-product stylesheets render after the title, so their rules follow any
            // earlier styles in the head. The hrefs are not set here.
            parameterContainer.Controls[4].RenderControl(__w);
            parameterContainer.Controls[5].RenderControl(__w);
            // This trace call is left open on purpose. The matching end call is issued when
            // rendering continues after the head.
            this.__PageInspector_BeginRenderTracing(new object[] {
                        __w,
                        "/OdinWebCommon/PledgeRequest.aspx",
                        1110,
                        7,
                        false});
        }
        
        /// <summary>
        /// Whitespace literal between body controls. It only keeps line breaks and indentation in
        /// the rendered markup and carries no behaviour.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control7() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n        ");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    1183,
                    10,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates hfLastSearched with no initial Value. HiddenField defaults to an empty string,
        /// so that is what posts back until server code or client script sets a value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlhfLastSearched() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.HiddenField();
            // hfLastSearched is a hidden field, so its value comes back on each postback.
            this.hfLastSearched = @__ctrl;
            // This server ID forms part of the rendered client id. Client script that reads the
            // field should use the control's ClientID rather than assume the bare ID.
            @__ctrl.ID = "hfLastSearched";
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    1193,
                    54,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control8() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n        ");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    1247,
                    10,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the page's ScriptManager, which emits the ASP.NET AJAX client scripts. It has to
        /// sit inside the server form to render.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.ScriptManager @__BuildControlsmPledgeRequest() {
            System.Web.UI.ScriptManager @__ctrl;
            @__ctrl = new global::System.Web.UI.ScriptManager();
            // The ScriptManager must precede any ASP.NET AJAX controls on the page. Only one may
            // exist per page.
            this.smPledgeRequest = @__ctrl;
            @__ctrl.ID = "smPledgeRequest";
            // EnablePageMethods lets client script call the page's static web methods through the
            // PageMethods proxy, without a full postback.
            @__ctrl.EnablePageMethods = true;
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    1257,
                    110,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// The markup opens three divs but closes only two. The pledge-dash div stays open, so
        /// later literal markup must close it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control9() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n        <div class=\"pledge-dash\">\r\n            <div class=\"pledge-header\">\r\n  " +
                    "              <div class=\"pledge-title\">Pledge your Holdings</div>\r\n              \r\n      " +
                    "      </div>\r\n\r\n\r\n            ");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    1367,
                    200,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Opens the container div that wraps the three tab buttons. The closing tag for it is
        /// written by __BuildControl__control14.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control10() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n            <div class=\"my-3 pledge-container\">\r\n                ");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    1646,
                    67,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// This is the first of three tab buttons. The three differ only in ID, Text, CssClass and
        /// the click handler they post back to.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnPledgeView() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.btnPledgeView = @__ctrl;
            // ApplyStyleSheetSkin applies the page's stylesheet theme before the properties set
            // below. Explicit values such as CssClass therefore override the skin.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnPledgeView";
            // Only the Pledge tab starts with the "active" class. The other tabs start without it.
            @__ctrl.CssClass = "pledge-tabs active";
            @__ctrl.Text = "Pledge";
            // Each tab button posts back to its own handler in the base class.
            @__ctrl.Click += new System.EventHandler(this.btnPledgeView_Click);
            // The tab buttons report their trace data exactly like the other builders, after the
            // handler is attached.
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    1713,
                    122,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Whitespace literal that separates the Pledge and UnPledge tabs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control11() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n                ");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    1835,
                    18,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Built the same way as btnPledgeView but without the active class. CssClass is set once
        /// here, so making another tab active after a click means setting CssClass on the buttons
        /// again.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnUnpledgeView() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.btnUnpledgeView = @__ctrl;
            // The skin is applied before ID and CssClass are set, so those explicit values replace
            // any the skin supplies.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnUnpledgeView";
            @__ctrl.CssClass = "pledge-tabs";
            @__ctrl.Text = "UnPledge";
            // The handler is attached while the control tree is built. That happens on every
            // request, so the click event is raised on the postback that follows a click.
            @__ctrl.Click += new System.EventHandler(this.btnUnpledgeView_Click);
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    1853,
                    121,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Whitespace literal that separates the UnPledge and Report tabs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control12() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n                ");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    1974,
                    18,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Third tab button. It starts inactive and posts back to btnPledgeReport_Click.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnPledgeReport() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.btnPledgeReport = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnPledgeReport";
            @__ctrl.CssClass = "pledge-tabs";
            @__ctrl.Text = "Report";
            @__ctrl.Click += new System.EventHandler(this.btnPledgeReport_Click);
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    1992,
                    119,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Whitespace literal after the last tab button.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control13() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n                ");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    2111,
                    18,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the tab container div opened by __BuildControl__control10.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control14() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n            </div>\r\n            ");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    2178,
                    34,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Whitespace literal; it carries no markup of its own.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control15() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n            ");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    2291,
                    14,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Whitespace literal; it carries no markup of its own.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control16() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n                ");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    2356,
                    18,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Opens four nested divs, the pledge-container, the top panel, the read-more container and
        /// its capsule, and leaves all of them open. The anchor follows, and
        /// __BuildControl__control19 closes the capsule and its container. LiteralControl writes
        /// its text without HTML encoding, so the ampersands reach the browser as written.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control17() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n\r\n            <div class=\"pledge-container\">\r\n                <div class=\"pledg" +
                    "e-top-panel\">\r\n                    <div class=\"readmore-container\">\r\n                   " +
                    "     <div class=\"readmore-capsule\">Learn more about Pledge & it\'s T&C... ");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    2415,
                    242,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// The link text literal. It is added only inside the anchor, never straight to the page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control18() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("Read More");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    2718,
                    9,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the disclaimer anchor. No HRef is set here, so the link has a target only once
        /// one is assigned through the pledgeDisclaimerPage field before render.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlAnchor @__BuildControlpledgeDisclaimerPage() {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlAnchor();
            this.pledgeDisclaimerPage = @__ctrl;
            @__ctrl.ID = "pledgeDisclaimerPage";
            // The disclaimer link opens in a new browsing context. The pledge page stays open.
            @__ctrl.Target = "_blank";
            // The child is fully built before it is attached, and before the anchor's own trace
            // data is sent.
            System.Web.UI.LiteralControl @__control0 = this.@__BuildControl__control18();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The "Read More" literal becomes the anchor's only child and is its visible text.
            @__parser.AddParsedSubObject(@__control0);
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    2657,
                    74,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the read-more capsule and its container, then opens the search bar container. The
        /// text box and button go inside it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control19() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("</div>\r\n                    </div>\r\n                    <div class=\"searchbar-contai" +
                    "ner\">\r\n                                ");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    2731,
                    123,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the search box. Placeholder and onfocusout are plain attributes copied to the
        /// input element as given.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.TextBox @__BuildControltxtSearch() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            this.txtSearch = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "txtSearch";
            @__ctrl.CssClass = "search-field";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("placeholder", "SEARCH HOLDINGS");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onfocusout", "searchScrip()");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    2854,
                    138,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Whitespace literal between the search box and the Search button.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control20() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n                        ");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    2992,
                    26,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the Search button, which posts back to searchClick. Unlike the tab buttons it
        /// sets no CssClass.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnSearch() {
            System.Web.UI.WebControls.Button @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.Button();
            this.btnSearch = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "btnSearch";
            @__ctrl.Text = "Search";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "search-btn");
            // The Search button uses a raw class attribute instead of CssClass, so the value is
            // written as given.
            @__ctrl.Click += new System.EventHandler(this.searchClick);
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    3018,
                    98,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the search bar container and the top panel, writes a clearing div, then opens the
        /// mid panel and table container. div_rptPledge is a plain HTML id, not a server control,
        /// so client script sees it unchanged.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control21() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n                    </div>\r\n                </div>\r\n\r\n                <div class=\"c" +
                    "lear\"></div>\r\n                <div id=\"div_rptPledge\" class=\"pledge-mid-panel\">\r\n    " +
                    "                <div class=\"table-container\">\r\n                    ");
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    3116,
                    237,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// First literal of the table header row. It opens the header, first-column and
        /// checkbox-option divs; __BuildControl__control25 closes the last two.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control23() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n                                <div class=\"table-header\">\r\n                                    <div class=\"col-1 txt-lft\">\r\n                                        <div class=\"option checkbox\">\r\n                                                    ");
            // Setting TemplateControl makes controls created inside the table template resolve
            // skins and relative paths against this page.
            @__ctrl.TemplateControl = this;
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    3485,
                    250,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the header checkbox. Clicking it passes the checkbox element and the string
        /// 'Pledge' to the client function HeaderCheckBoxClick.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.CheckBox @__BuildControl__control24() {
            System.Web.UI.WebControls.CheckBox @__ctrl;
            @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this);
            // The same ID, DPStock1, is used in every template instance. Client-side IDs are kept
            // unique by the naming container prefix.
            @__ctrl.ID = "DPStock1";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("onclick", "HeaderCheckBoxClick(this, \'Pledge\');");
            // CssClass is set after the onclick attribute. The order does not matter here, since
            // these are independent properties.
            @__ctrl.CssClass = "flt-lft";
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    3735,
                    124,
                    false};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the checkbox-option and first-column divs, then writes an HTML comment and the
        /// SCRIP NAME column header. The comment is sent to the browser.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control25() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n                                        </div>\r\n                                    </div>\r\n                                              <!-- // BT-108384_BT-118401_DevUserB/DevUserC_17Nov2023_Un-Pledge CDSL NSDL - Aero <s> -->\r\n                                            <div class=\"col-2 txt-lft wave\">\r\n                                        <div class=\"scripdetails\">\r\n                                            <label class=\"scriplabel\">SCRIP NAME</label>\r\n                                        </div>\r\n                                    </div>\r\n                                            ");
            @__ctrl.TemplateControl = this;
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    3859,
                    601,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the TOTAL QTY, FREE QTY and PLEDGED QTY column headers. The last two share class
        /// col-4, and only the first of them adds m-r-10.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control26() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n                                            <div class=\"col-3 txt-ctr wave\">\r\n                                                <div class=\"scrip-label txt-rgt\">TOTAL QTY</div>\r\n                                            </div>\r\n                                            <div class=\"col-4 txt-ctr wave m-r-10\">\r\n                                        <div class=\"scrip-label txt-rgt\">FREE QTY</div>\r\n                                    </div>\r\n                                            <div class=\"col-4 txt-ctr wave\">\r\n                                        <div class=\"scrip-label txt-rgt\">PLEDGED QTY</div>\r\n                                    </div>\r\n                                            ");
            @__ctrl.TemplateControl = this;
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    4577,
                    706,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
        
        /// <summary>
        /// Closes the table-header div and writes a clearing div. This ends the header-row markup
        /// built by these template literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.LiteralControl @__BuildControl__control27() {
            System.Web.UI.LiteralControl @__ctrl = new System.Web.UI.LiteralControl("\r\n                                </div>\r\n                                <div class=\"clear\"></div>\r\n                            ");
            @__ctrl.TemplateControl = this;
            object[] __endParams = new object[] {
                    @__ctrl,
                    null,
                    5398,
                    129,
                    true};
            this.__PageInspector_SetTraceData(__endParams);
            return @__ctrl;
        }
    }
}
#pragma warning restore 1591
