/*
 * Builds and renders the pledge request page. The page holds a head and a server form; the form
 * has tab buttons and a MultiView whose three views hold pledge rows, unpledge rows and a report.
 * FrameworkInitialize builds the whole tree first, and each builder stores its control in a page
 * field, so those fields are set only after that call. Repeaters get template builders that make a
 * fresh set of literals, labels, hidden fields and text boxes for each row. Each control's
 * DataBinding handler copies a field of the current data item through Eval, and the repeater's
 * ItemDataBound or ItemCreated handler then finishes the row. At render time the page writes the
 * document shell around the head and form, and when strPostparams is "true" it adds a separate
 * form that submits itself to strRequestUrl with the depository fields.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
    public partial class pledgerequest_aspx : global::PledgeRequest, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// These MethodInfo handles are looked up by name through __PageInspector_LoadHelper, once
        /// per type in static initializers, before any page instance renders.
        /// </summary>
        private static MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");

        private static MethodInfo __PageInspector_BeginRenderTracingMethod = __PageInspector_LoadHelper("BeginRenderTracing");

        private static MethodInfo __PageInspector_EndRenderTracingMethod = __PageInspector_LoadHelper("EndRenderTracing");

        #region Page

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            // The tree must exist before any lifecycle event, because view state, postback data
            // and event handlers all find their controls in it; form1, mvPledgeSummary and the
            // repeater fields are assigned during this call.
            __BuildControlTree(this);
            AddWrappedFileDependencies(__fileDependencies);
            // ValidateInput only marks the request collections. Form, query string and cookie
            // values are checked when they are first read, and a value that fails the check throws
            // at that point, not here.
            Request.ValidateInput();
        }

        public override int GetTypeHashCode()
        {
            return -853162608;
        }

        public override void ProcessRequest(HttpContext context)
        {
            // The base ProcessRequest runs the whole page lifecycle for this request, and that
            // lifecycle calls FrameworkInitialize before anything else.
            base.ProcessRequest(context);
        }

        /// <summary>
        /// The page's children are the head (index 0) and the server form (index 1); the page
        /// markup around them is written by __Render__control1.
        /// </summary>
        private void __BuildControlTree(pledgerequest_aspx __ctrl)
        {
            IParserAccessor parser = __ctrl;
            parser.AddParsedSubObject(__BuildControl__control2());
            parser.AddParsedSubObject(__BuildControlform1());
            // Once a render delegate is set, the page renders its children only through
            // __Render__control1, which picks them by index. Changing the order of the two
            // AddParsedSubObject calls above would swap the head and the form in the output.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__Render__control1));
        }

        private void __Render__control1(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("<!DOCTYPE html>\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
            parameterContainer.Controls[0].RenderControl(__w);
            // Ends the trace that __Render__control2 leaves open after the head.
            __PageInspector_EndRenderTracing(new object[] { __w });
            __w.Write("\r\n<body>\r\n    ");
            // The server form is rendered whole here, closing tag included, before the depository
            // form is written, so the two forms come out side by side in the body and never nest.
            parameterContainer.Controls[1].RenderControl(__w);
            // After a pledge submit the request goes to the depository in a form of its own: a
            // server form can't hold another form.
            if (strPostparams == "true")
            {
                RenderDepositoryForm(__w);
            }
            __w.Write("\r\n</body>\r\n</html>\r\n");
        }

        private void RenderDepositoryForm(HtmlTextWriter writer)
        {
            // strRequestUrl is attribute-encoded before it goes into action, so a quote in it is
            // written as &quot; and can't end the attribute early.
            writer.Write("\r\n    <form id=\"frmDepository\" method=\"post\" action=\"" + HttpUtility.HtmlAttributeEncode(strRequestUrl) + "\">");
            // ToUpper lets a lower- or mixed-case depository name match the upper-case constants;
            // it uses the current culture. A value that matches neither constant still produces
            // the form and the submit script, but with no hidden inputs.
            if (strDepository.ToUpper() == global::FT.Constant.Constants.C_S_CDSL)
            {
                // nDPId is formatted with the invariant culture, so its text doesn't depend on the
                // server's culture settings.
                WriteHiddenInput(writer, "dpid", nDPId.ToString(CultureInfo.InvariantCulture));
                WriteHiddenInput(writer, "reqid", strUniqueRefNo);
                WriteHiddenInput(writer, "version", strVersion);
                WriteHiddenInput(writer, "pledgedtls", strEncRequestData);
            }
            else if (strDepository.ToUpper() == global::FT.Constant.Constants.C_S_NSDL)
            {
                // The second depository gets eight fields instead of four. requestReference
                // carries the same strUniqueRefNo that the first branch sends as reqid.
                WriteHiddenInput(writer, "transactionType", strTransactionType);
                WriteHiddenInput(writer, "requestor", strRequestor);
                WriteHiddenInput(writer, "requestorId", strRequestorID);
                WriteHiddenInput(writer, "requestReference", strUniqueRefNo);
                WriteHiddenInput(writer, "channel", strChannel);
                WriteHiddenInput(writer, "orderReqDtls", strOrderReqDetails);
                WriteHiddenInput(writer, "requestTime", strRequestTime);
                WriteHiddenInput(writer, "digiSign", strDigSign);
            }
            // The inline script runs as soon as the browser parses it and posts frmDepository
            // without a click. It has to come after the form's markup, or getElementById would not
            // find the form yet.
            writer.Write("\r\n    </form>\r\n    <script type=\"text/javascript\">document.getElementById('frmDepository').submit();</script>");
        }

        private static void WriteHiddenInput(HtmlTextWriter writer, string name, string value)
        {
            // The name is written unencoded, so every caller passes a fixed literal name. The
            // value is attribute-encoded: a value of a"b renders as a&quot;b.
            writer.Write("\r\n        <input type=\"hidden\" name=\"" + name + "\" value=\"" + HttpUtility.HtmlAttributeEncode(value) + "\" />");
        }

        private HtmlForm __BuildControlform1()
        {
            HtmlForm form = new HtmlForm();
            form1 = form;
            form.ID = "form1";

            IParserAccessor parser = form;
            // Children are added in the order they render: hfLastSearched, smPledgeRequest, the
            // three tab buttons btnPledgeView, btnUnpledgeView and btnPledgeReport, then
            // mvPledgeSummary, with literal markup between them.
            parser.AddParsedSubObject(__BuildControl__control7());
            parser.AddParsedSubObject(__BuildControlhfLastSearched());
            parser.AddParsedSubObject(__BuildControl__control8());
            parser.AddParsedSubObject(__BuildControlsmPledgeRequest());
            parser.AddParsedSubObject(__BuildControl__control9());
            parser.AddParsedSubObject(__BuildControl__control10());
            parser.AddParsedSubObject(__BuildControlbtnPledgeView());
            parser.AddParsedSubObject(__BuildControl__control11());
            parser.AddParsedSubObject(__BuildControlbtnUnpledgeView());
            parser.AddParsedSubObject(__BuildControl__control12());
            parser.AddParsedSubObject(__BuildControlbtnPledgeReport());
            parser.AddParsedSubObject(__BuildControl__control13());
            parser.AddParsedSubObject(__BuildControl__control14());
            parser.AddParsedSubObject(__BuildControl__control15());
            parser.AddParsedSubObject(__BuildControlmvPledgeSummary());
            parser.AddParsedSubObject(BuildDashCloseLiteral());
            return form;
        }

        private LiteralControl BuildDashCloseLiteral()
        {
            // Closes the pledge-dash div that __control9 opens.
            return new LiteralControl("\r\n        </div>\r\n    ");
        }

        private MultiView __BuildControlmvPledgeSummary()
        {
            MultiView multiView = new MultiView();
            mvPledgeSummary = multiView;
            multiView.ID = "mvPledgeSummary";

            // The views' order gives their ActiveViewIndex: Pledge 0, UnPledge 1, Report 2.
            IParserAccessor parser = multiView;
            parser.AddParsedSubObject(__BuildControl__control16());
            parser.AddParsedSubObject(__BuildControlPledgeView());
            parser.AddParsedSubObject(__BuildControlUnpledgeView());
            parser.AddParsedSubObject(__BuildControlReportView());
            return multiView;
        }

        #endregion

        #region Pledge Repeater

        private Repeater __BuildControlrptPledge()
        {
            Repeater repeater = new Repeater();
            rptPledge = repeater;
            // The templates are stored as builders. When the repeater binds, it calls
            // __BuildControl__control22 once for the header and __BuildControl__control28 once per
            // data item, so each row gets its own controls. The same IDs repeat in every row but
            // stay distinct inside each RepeaterItem naming container.
            repeater.HeaderTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__control22));
            repeater.ItemTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__control28));
            // The skin is applied before ID and handlers are set, so theme values come first and
            // anything set afterwards overrides them.
            repeater.ApplyStyleSheetSkin(this);
            repeater.ID = "rptPledge";
            // The repeater raises ItemDataBound after the item's own DataBind, so
            // rptPledge_ItemDataBound sees every value the DataBinding handlers below have already
            // written.
            repeater.ItemDataBound += new RepeaterItemEventHandler(rptPledge_ItemDataBound);
            return repeater;
        }

        private void __BuildControl__control22(Control container)
        {
            IParserAccessor parser = container;
            // The header controls are built once, in the header container, not for each row.
            parser.AddParsedSubObject(__BuildControl__control23());
            parser.AddParsedSubObject(__BuildControl__control24());
            parser.AddParsedSubObject(__BuildControl__control25());
            parser.AddParsedSubObject(__BuildControl__control26());
            parser.AddParsedSubObject(__BuildControl__control27());
        }

        /// <summary>
        /// Item template builder: one row under the header's columns (checkbox, scrip with its
        /// hidden values, TOTAL, FREE, PLEDGED), then the quantity box and collateral labels.
        /// </summary>
        private void __BuildControl__control28(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(BuildPledgeItemOpenLiteral());
            parser.AddParsedSubObject(BuildPledgeItemCheckBox());
            parser.AddParsedSubObject(BuildPledgeItemScripLiteral());
            parser.AddParsedSubObject(BuildPledgeItemScripLabel());
            // Each hidden field keeps one of the row's values in the rendered page and sends it
            // back with the next postback. The second argument names the data field it is bound
            // to.
            parser.AddParsedSubObject(BuildPledgeItemHiddenField("hdnISIN", "sISIN"));
            parser.AddParsedSubObject(BuildPledgeItemHiddenField("hdnCollateralValue", "nCollateralPrice_New"));
            parser.AddParsedSubObject(BuildPledgeItemHiddenField("hdnHairCutPercnt", "nHairCutPercentage"));
            parser.AddParsedSubObject(BuildPledgeItemHiddenField("hdnPoolHairCutPercnt", "nPOOLHairCutPercentage"));
            parser.AddParsedSubObject(BuildPledgeItemHiddenField("hdnPoolQty", "nPoolQuantity"));
            parser.AddParsedSubObject(BuildPledgeItemHiddenField("hdnDPQty", "nDPQuantity"));
            parser.AddParsedSubObject(BuildPledgeItemHiddenField("hdnColPrice", "nCollateralPrice"));
            // hdnPledgedQty and hdnSDPPriorityConfig are filled by rptPledge_ItemDataBound.
            parser.AddParsedSubObject(BuildPledgeItemHiddenField("hdnPledgedQty", null));
            parser.AddParsedSubObject(BuildPledgeItemHiddenField("hdnSDPPriorityConfig", null));
            parser.AddParsedSubObject(BuildPledgeItemHiddenField("hdnLTP", "nLTP"));
            parser.AddParsedSubObject(BuildPledgeItemTotalLiteral());
            parser.AddParsedSubObject(BuildPledgeItemTotalQtyLabel());
            parser.AddParsedSubObject(BuildPledgeItemFreeLiteral());
            parser.AddParsedSubObject(BuildPledgeItemFreeQtyLabel());
            parser.AddParsedSubObject(BuildPledgeItemPledgedLiteral());
            parser.AddParsedSubObject(BuildPledgeItemPledgedQtyLabel());
            parser.AddParsedSubObject(BuildPledgeItemQtyLiteral());
            parser.AddParsedSubObject(BuildPledgeQtyTextBox());
            parser.AddParsedSubObject(BuildColTextLabel());
            parser.AddParsedSubObject(BuildCollateralMarginLabel());
            parser.AddParsedSubObject(BuildColPriceLabel());
            parser.AddParsedSubObject(BuildPledgeItemCloseLiteral());
        }

        private LiteralControl BuildPledgeItemOpenLiteral()
        {
            LiteralControl literal = new LiteralControl("\r\n                                <div class=\"table-item\">\r\n                                    <div class=\"col-1 txt-lft\">\r\n                                        <div class=\"option checkbox\">\r\n                                            ");
            literal.TemplateControl = this;
            return literal;
        }

        private CheckBox BuildPledgeItemCheckBox()
        {
            CheckBox checkBox = new CheckBox();
            checkBox.TemplateControl = this;
            checkBox.ApplyStyleSheetSkin(this);
            // DPStock2 is the same ID in every row; the row's naming container gives each rendered
            // checkbox its own client ID.
            checkBox.ID = "DPStock2";
            ((IAttributeAccessor)checkBox).SetAttribute("onclick", "rowCheckboxClick('Pledge')");
            return checkBox;
        }

        private LiteralControl BuildPledgeItemScripLiteral()
        {
            LiteralControl literal = new LiteralControl("\r\n                                        </div>\r\n                                    </div>\r\n                                    <div class=\"col-2 txt-lft wave\">\r\n                                        <div class=\"scripdetails\">\r\n                                            ");
            literal.TemplateControl = this;
            return literal;
        }

        private Label BuildPledgeItemScripLabel()
        {
            Label label = new Label();
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = "sScripName";
            ((IAttributeAccessor)label).SetAttribute("class", "scripname pl10");
            label.DataBinding += new EventHandler(BindScripName);
            return label;
        }

        /// <summary>
        /// A row's hidden value, bound to the field given; with no field it is left for
        /// rptPledge_ItemDataBound to fill.
        /// </summary>
        private HiddenField BuildPledgeItemHiddenField(string id, string field)
        {
            HiddenField hiddenField = new HiddenField();
            hiddenField.TemplateControl = this;
            hiddenField.ID = id;
            if (field != null)
            {
                // The lambda captures field, so each hidden field reads its own column even though
                // one method builds them all. DataBinding's sender is the hidden field itself,
                // which is why it is cast back.
                hiddenField.DataBinding += (sender, e) => BindHiddenValue((HiddenField)sender, field);
            }
            return hiddenField;
        }

        private LiteralControl BuildPledgeItemTotalLiteral()
        {
            LiteralControl literal = new LiteralControl("\r\n                                        </div>\r\n                                    </div>\r\n                                    <div class=\"col-3 txt-ctr wave\">\r\n                                        <div class=\"scrip-value txt-rgt\">");
            literal.TemplateControl = this;
            return literal;
        }

        private Label BuildPledgeItemTotalQtyLabel()
        {
            Label label = new Label();
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblTotalQty";
            // A null format means BindLabelText writes the raw value converted with the current
            // culture; for example, a decimal 1234.5 shows as 1234,5 under a culture that uses a
            // decimal comma.
            label.DataBinding += (sender, e) => BindLabelText((Label)sender, "nAvailableQuantity", null);
            return label;
        }

        private LiteralControl BuildPledgeItemFreeLiteral()
        {
            LiteralControl literal = new LiteralControl("</div>\r\n                                    </div>\r\n                                    <div class=\"col-4 txt-ctr wave m-r-10\">\r\n                                        <div class=\"scrip-value txt-rgt\">");
            literal.TemplateControl = this;
            return literal;
        }

        /// <summary>
        /// The free quantity; validate() in Pledge.js reads it through the free-qty class.
        /// </summary>
        private Label BuildPledgeItemFreeQtyLabel()
        {
            Label label = new Label();
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblFreeQty";
            label.CssClass = "free-qty";
            label.DataBinding += (sender, e) => BindLabelText((Label)sender, "nPledgedReqQuantity", null);
            return label;
        }

        private LiteralControl BuildPledgeItemPledgedLiteral()
        {
            LiteralControl literal = new LiteralControl("</div>\r\n                                    </div>\r\n                                    <div class=\"col-4 txt-ctr wave\">\r\n                                        <div class=\"scrip-value txt-rgt\">");
            literal.TemplateControl = this;
            return literal;
        }

        private Label BuildPledgeItemPledgedQtyLabel()
        {
            Label label = new Label();
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblPledgedQty";
            label.DataBinding += new EventHandler(BindPledgedQty);
            return label;
        }

        private LiteralControl BuildPledgeItemQtyLiteral()
        {
            LiteralControl literal = new LiteralControl("</div>\r\n                                    </div>\r\n                                    <div class=\"clear\"></div>\r\n                                    <div class=\"qty-panel\">\r\n                                        ");
            literal.TemplateControl = this;
            return literal;
        }

        private TextBox BuildPledgeQtyTextBox()
        {
            TextBox textBox = new TextBox();
            textBox.TemplateControl = this;
            textBox.ApplyStyleSheetSkin(this);
            textBox.ID = "nPledgedReqQuantity";
            // AutoPostBack posts the form when the box loses focus after its text has changed.
            // PledgeQty_TextChanged then runs during postback event handling, for the row whose
            // box changed. For that change to be matched, each row's box must exist again on
            // postback under the same ID.
            textBox.AutoPostBack = true;
            textBox.CssClass = "qty-field";
            textBox.DataBinding += new EventHandler(BindPledgedReqQuantity);
            textBox.TextChanged += new EventHandler(PledgeQty_TextChanged);
            return textBox;
        }

        private void BindPledgedReqQuantity(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // A null data item leaves the text as it was, for example as restored from view state,
            // instead of passing null to Eval, which requires a container.
            if (Page.GetDataItem() != null)
            {
                // Convert.ToString turns null or DBNull into an empty string and writes numbers
                // with the current culture's separators.
                textBox.Text = Convert.ToString(Eval("nPledgedReqQuantity"), CultureInfo.CurrentCulture);
            }
        }

        private Label BuildColTextLabel()
        {
            Label label = new Label();
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblColText";
            label.Text = "Collateral Margin:";
            label.CssClass = "col-text";
            return label;
        }

        private Label BuildCollateralMarginLabel()
        {
            Label label = new Label();
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblCollateralMargin";
            label.CssClass = "col-margin";
            // This label is bound to nCollateralvalue, with a lower-case v. That is a different
            // field from nCollateralPrice_New, which lblColPrice and hdnCollateralValue use.
            label.DataBinding += (sender, e) => BindLabelText((Label)sender, "nCollateralvalue", null);
            return label;
        }

        /// <summary>
        /// The collateral price SubmitForm sends with the scrip; not shown (col-price is hidden
        /// by the stylesheets).
        /// </summary>
        private Label BuildColPriceLabel()
        {
            Label label = new Label();
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblColPrice";
            label.CssClass = "col-price";
            label.DataBinding += (sender, e) => BindLabelText((Label)sender, "nCollateralPrice_New", null);
            return label;
        }

        private LiteralControl BuildPledgeItemCloseLiteral()
        {
            LiteralControl literal = new LiteralControl("\r\n                                    </div>\r\n                                </div>\r\n                                <div class=\"clear\"></div>\r\n                            ");
            literal.TemplateControl = this;
            return literal;
        }

        private void BindHiddenValue(HiddenField hiddenField, string field)
        {
            // Same null-item rule as BindPledgedReqQuantity. Eval looks the field up by name on
            // the item, either as a DataRowView column or as a property.
            if (Page.GetDataItem() != null)
            {
                hiddenField.Value = Convert.ToString(Eval(field), CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Sets the label to the current data item's field, formatted with format when one is
        /// given (a .NET format string such as "{0:dd/MM/yyyy}").
        /// </summary>
        private void BindLabelText(Label label, string field, string format)
        {
            if (Page.GetDataItem() != null)
            {
                // With a format, Eval formats the value through String.Format and returns an empty
                // string for null or DBNull; for example, a QTY of 25 with "Qty: {0}" gives "Qty:
                // 25". Without a format, the value goes through Convert.ToString with the current
                // culture.
                label.Text = format == null ? Convert.ToString(Eval(field), CultureInfo.CurrentCulture) : Eval(field, format);
            }
        }

        #endregion

        #region Total Collateral Margin

        private LiteralControl __BuildControl__control83()
        {
            // Closes the table container and div_rptPledge that __control21 opens.
            return new LiteralControl("\r\n                    </div>\r\n                </div>\r\n                ");
        }

        private LiteralControl __BuildControl__control84()
        {
            // Opens the margin panel's outer div, closed by BuildPledgeButtonOpenLiteral, and its
            // inner div, closed by BuildMarginCloseLiteral.
            return new LiteralControl("<div class=\"total-margin-panel\">\r\n                        <div class=\"total-margin\">\r\n                            Total Collateral Margin:");
        }

        private LiteralControl __BuildControl__control85()
        {
            // Opens the span that BuildMarginCloseLiteral closes after lblTotColMargin.
            return new LiteralControl("\r\n                                <span class=\"total-margin-value\">\r\n                                ");
        }

        private Label __BuildControllblTotColMargin()
        {
            Label label = new Label();
            // The label sits outside rptPledge and exists once per page, so it holds a single
            // total for all rows rather than a value per row; no DataBinding handler is attached
            // to it.
            lblTotColMargin = label;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblTotColMargin";
            return label;
        }

        #endregion

        #region Unpledge View

        private View __BuildControlUnpledgeView()
        {
            View view = new View();
            UnpledgeView = view;
            view.ID = "UnpledgeView";

            IParserAccessor parser = view;
            // Children render in this order: the search text box and its button, then rptUnpledge,
            // the UnPledge button and lblUnpledgeResp. The literals between them open and close
            // the surrounding containers.
            parser.AddParsedSubObject(__BuildControl__control98());
            parser.AddParsedSubObject(__BuildControl__control99());
            parser.AddParsedSubObject(__BuildControl__control100());
            parser.AddParsedSubObject(__BuildControltxtSearch1());
            parser.AddParsedSubObject(__BuildControl__control101());
            parser.AddParsedSubObject(__BuildControlbtnSearch1());
            parser.AddParsedSubObject(__BuildControl__control102());
            parser.AddParsedSubObject(__BuildControlrptUnpledge());
            parser.AddParsedSubObject(__BuildControl__control123());
            parser.AddParsedSubObject(__BuildControlbtnUnpledge());
            parser.AddParsedSubObject(__BuildControl__control124());
            parser.AddParsedSubObject(__BuildControllblUnpledgeResp());
            parser.AddParsedSubObject(__BuildControl__control125());
            return view;
        }

        private Repeater __BuildControlrptUnpledge()
        {
            Repeater repeater = new Repeater();
            rptUnpledge = repeater;
            // This repeater has the same structure as rptPledge: the header is built once, the
            // item template runs per row, and rptUnpledge_ItemDataBound runs after each row is
            // bound.
            repeater.HeaderTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__control103));
            repeater.ItemTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControl__control108));
            repeater.ApplyStyleSheetSkin(this);
            repeater.ID = "rptUnpledge";
            repeater.ItemDataBound += new RepeaterItemEventHandler(rptUnpledge_ItemDataBound);
            return repeater;
        }

        private void __BuildControl__control108(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(__BuildControl__control109());
            parser.AddParsedSubObject(__BuildControl__control110());
            parser.AddParsedSubObject(__BuildControl__control111());
            parser.AddParsedSubObject(__BuildControl__control112());
            parser.AddParsedSubObject(__BuildControl__control113());
            parser.AddParsedSubObject(__BuildControl__control114());
            parser.AddParsedSubObject(__BuildControl__control115());
            parser.AddParsedSubObject(__BuildControl__control116());
            parser.AddParsedSubObject(__BuildControl__control117());
            parser.AddParsedSubObject(__BuildControl__control118());
            parser.AddParsedSubObject(__BuildControl__control119());
            parser.AddParsedSubObject(__BuildControl__control120());
            parser.AddParsedSubObject(__BuildControl__control121());
            parser.AddParsedSubObject(__BuildControl__control122());
        }

        /// <summary>
        /// Quantity to release; hidden until its row is ticked (rowCheckboxClick in Pledge.js).
        /// </summary>
        private TextBox __BuildControl__control121()
        {
            TextBox textBox = new TextBox();
            textBox.TemplateControl = this;
            textBox.ApplyStyleSheetSkin(this);
            // Unlike the pledge quantity box, this one has no AutoPostBack and no TextChanged
            // handler, so its value only goes back to the server with a later postback such as the
            // UnPledge submit.
            textBox.ID = "ipUnpledgeQty";
            textBox.CssClass = "qty-field";
            ((IAttributeAccessor)textBox).SetAttribute("style", "display:none;");
            return textBox;
        }

        private LiteralControl __BuildControl__control122()
        {
            // Closes the cell that __control120 opens and the row that __control109 opens.
            LiteralControl literal = new LiteralControl("\r\n                                            </div>\r\n                                        </div>\r\n                                        <div class=\"clear\"></div>\r\n                                    ");
            literal.TemplateControl = this;
            return literal;
        }

        private LiteralControl __BuildControl__control123()
        {
            // Closes the table container and div_rptUnpledge that __control102 opens.
            return new LiteralControl("\r\n                            </div>\r\n                        </div>\r\n                        <div class=\"txt-ctr m-t-10\">\r\n                            ");
        }

        private Button __BuildControlbtnUnpledge()
        {
            Button button = new Button();
            btnUnpledge = button;
            button.ApplyStyleSheetSkin(this);
            button.ID = "btnUnpledge";
            button.Text = "UnPledge";
            // OnClientClick returns validateUnpledge()'s result, so a false result cancels the
            // postback in the browser and SubmitForm never runs.
            button.OnClientClick = "return validateUnpledge();";
            ((IAttributeAccessor)button).SetAttribute("class", "pledge-tabs active m-l-15");
            button.Click += new EventHandler(SubmitForm);
            return button;
        }

        private LiteralControl __BuildControl__control124()
        {
            return new LiteralControl("\r\n                        </div>\r\n                        <div class=\"txt-ctr m-t-10\">\r\n                            ");
        }

        private Label __BuildControllblUnpledgeResp()
        {
            Label label = new Label();
            lblUnpledgeResp = label;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblUnpledgeResp";
            label.CssClass = "color-text";
            return label;
        }

        private LiteralControl __BuildControl__control125()
        {
            // Closes the response div and the pledge-container that __control99 opens.
            return new LiteralControl("\r\n                        </div>\r\n                    </div>\r\n                ");
        }

        #endregion

        #region Report View

        private View __BuildControlReportView()
        {
            View view = new View();
            ReportView = view;
            view.ID = "ReportView";

            IParserAccessor parser = view;
            // Both report repeaters and div_nodata render in this one view. rptPledgeReport writes
            // rows and rptPledgeReportWave writes cards of the same fields, with div_nodata after
            // them.
            parser.AddParsedSubObject(BuildReportOpenLiteral());
            parser.AddParsedSubObject(__BuildControlrptPledgeReport());
            parser.AddParsedSubObject(BuildReportIndentLiteral());
            parser.AddParsedSubObject(__BuildControlrptPledgeReportWave());
            parser.AddParsedSubObject(BuildReportIndentLiteral());
            parser.AddParsedSubObject(__BuildControldiv_nodata());
            parser.AddParsedSubObject(BuildReportCloseLiteral());
            return view;
        }

        private LiteralControl BuildReportOpenLiteral()
        {
            return new LiteralControl("\r\n                <div class=\"pledge-container\">\r\n                    <div class=\"pledge-mid-panel report-panel\">\r\n                        ");
        }

        private LiteralControl BuildReportIndentLiteral()
        {
            return new LiteralControl("\r\n                        ");
        }

        private LiteralControl BuildReportCloseLiteral()
        {
            return new LiteralControl("\r\n                    </div>\r\n                </div>\r\n            ");
        }

        private Repeater __BuildControlrptPledgeReport()
        {
            Repeater repeater = new Repeater();
            rptPledgeReport = repeater;
            repeater.HeaderTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildReportHeaderTemplate));
            repeater.ItemTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildReportItemTemplate));
            repeater.ApplyStyleSheetSkin(this);
            repeater.ID = "rptPledgeReport";
            repeater.ItemDataBound += new RepeaterItemEventHandler(rptPledgeReport_ItemDataBound);
            return repeater;
        }

        private void BuildReportHeaderTemplate(Control container)
        {
            LiteralControl literal = new LiteralControl("\r\n                        <div class=\"report-header\">\r\n                            <div class=\"report-cell\">Date</div>\r\n                            <div class=\"report-cell\">Scrip</div>\r\n                            <div class=\"report-cell\">ISIN</div>\r\n                            <div class=\"report-cell\">Request Type</div>\r\n                            <div class=\"report-cell txt-rgt\">Qty</div>\r\n                            <div class=\"report-cell\">Depository</div>\r\n                            <div class=\"report-cell\">Status</div>\r\n                        </div>\r\n                        ");
            literal.TemplateControl = this;
            ((IParserAccessor)container).AddParsedSubObject(literal);
        }

        /// <summary>
        /// One report row, its cells in the header's order. lbl_Statuss is restyled by
        /// rptPledgeReport_ItemDataBound from the text bound here.
        /// </summary>
        private void BuildReportItemTemplate(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(BuildReportLiteral("\r\n                        <div class=\"report-row\">\r\n                            <div class=\"report-cell\">"));
            // In this custom date format, '/' and ':' stand for the current culture's date and
            // time separators, so some cultures show other characters there.
            parser.AddParsedSubObject(BuildReportLabel("lblCreatedOn", "dCreatedOn", "{0:dd/MM/yyyy HH:mm:ss}"));
            parser.AddParsedSubObject(BuildReportLiteral("</div>\r\n                            <div class=\"report-cell\">"));
            parser.AddParsedSubObject(BuildReportLabel("lblScripName", "sScripName", null));
            parser.AddParsedSubObject(BuildReportLiteral("</div>\r\n                            <div class=\"report-cell\">"));
            parser.AddParsedSubObject(BuildReportLabel("lblISIN", "sISIN", null));
            parser.AddParsedSubObject(BuildReportLiteral("</div>\r\n                            <div class=\"report-cell\">"));
            parser.AddParsedSubObject(BuildReportLabel("lblRequestType", "RequestType", null));
            parser.AddParsedSubObject(BuildReportLiteral("</div>\r\n                            <div class=\"report-cell txt-rgt\">"));
            parser.AddParsedSubObject(BuildReportLabel("lblQty", "QTY", null));
            parser.AddParsedSubObject(BuildReportLiteral("</div>\r\n                            <div class=\"report-cell\">"));
            parser.AddParsedSubObject(BuildReportLabel("lblDepository", "sDepository", null));
            parser.AddParsedSubObject(BuildReportLiteral("</div>\r\n                            <div class=\"report-cell\">"));
            parser.AddParsedSubObject(BuildReportLabel("lbl_Statuss", "sStatus", null));
            parser.AddParsedSubObject(BuildReportLiteral("</div>\r\n                        </div>\r\n                        "));
        }

        private Repeater __BuildControlrptPledgeReportWave()
        {
            Repeater repeater = new Repeater();
            rptPledgeReportWave = repeater;
            repeater.ItemTemplate = new CompiledTemplateBuilder(new BuildTemplateMethod(BuildReportWaveItemTemplate));
            repeater.ApplyStyleSheetSkin(this);
            repeater.ID = "rptPledgeReportWave";
            // This repeater has no header template and finishes its rows through ItemCreated. That
            // event fires when each item is created, before the item's data binding, and again
            // when items are rebuilt from view state on postback.
            repeater.ItemCreated += new RepeaterItemEventHandler(rptPledgeReportWave_ItemCreated);
            return repeater;
        }

        /// <summary>
        /// The same fields as a report row, laid out as a card.
        /// </summary>
        private void BuildReportWaveItemTemplate(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(BuildReportLiteral("\r\n                        <div class=\"report-card\">\r\n                            <div class=\"card-row\">\r\n                                "));
            parser.AddParsedSubObject(BuildReportLabel("lblScripName", "sScripName", null));
            parser.AddParsedSubObject(BuildReportLiteral("\r\n                                "));
            parser.AddParsedSubObject(BuildReportLabel("lbl_Statuss", "sStatus", null));
            parser.AddParsedSubObject(BuildReportLiteral("\r\n                            </div>\r\n                            <div class=\"card-row\">\r\n                                "));
            parser.AddParsedSubObject(BuildReportLabel("lblRequestType", "RequestType", null));
            parser.AddParsedSubObject(BuildReportLiteral("\r\n                                "));
            // Only the card view adds a prefix to the quantity: a QTY of 25 renders as "Qty: 25",
            // while the row view shows just 25.
            parser.AddParsedSubObject(BuildReportLabel("lblQty", "QTY", "Qty: {0}"));
            parser.AddParsedSubObject(BuildReportLiteral("\r\n                            </div>\r\n                            <div class=\"card-row card-sub\">\r\n                                "));
            parser.AddParsedSubObject(BuildReportLabel("lblISIN", "sISIN", null));
            parser.AddParsedSubObject(BuildReportLiteral("\r\n                                "));
            parser.AddParsedSubObject(BuildReportLabel("lblDepository", "sDepository", null));
            parser.AddParsedSubObject(BuildReportLiteral("\r\n                                "));
            parser.AddParsedSubObject(BuildReportLabel("lblCreatedOn", "dCreatedOn", "{0:dd/MM/yyyy HH:mm:ss}"));
            parser.AddParsedSubObject(BuildReportLiteral("\r\n                            </div>\r\n                        </div>\r\n                        "));
        }

        private LiteralControl BuildReportLiteral(string text)
        {
            LiteralControl literal = new LiteralControl(text);
            literal.TemplateControl = this;
            return literal;
        }

        private Label BuildReportLabel(string id, string field, string format)
        {
            Label label = new Label();
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = id;
            // field and format are captured per label, so every report cell, in both the row and
            // card templates, shares this single binding path through BindLabelText.
            label.DataBinding += (sender, e) => BindLabelText((Label)sender, field, format);
            return label;
        }

        private HtmlGenericControl __BuildControldiv_nodata()
        {
            HtmlGenericControl div = new HtmlGenericControl("div");
            div_nodata = div;
            div.ID = "div_nodata";
            // A control with Visible set to false renders nothing, not even its tag, so "No
            // Records Found" appears only after something sets Visible to true.
            div.Visible = false;
            ((IAttributeAccessor)div).SetAttribute("class", "no-data");
            div.InnerText = "No Records Found";
            return div;
        }

        #endregion
    }
}
