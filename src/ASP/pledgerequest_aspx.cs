/*
 * Builds, in code, the control trees for two views of a pledge request page: a pledge view and an
 * unpledge view with a repeater header and item template. Each builder creates one control or one
 * HTML literal. Container builders feed these to a parent through
 * IParserAccessor.AddParsedSubObject in a fixed order, so static markup and server controls are
 * interleaved exactly as they render. Controls the page must reach later are stored in page fields
 * as they are created. Item template labels and hidden fields get their text from data-binding
 * handlers that read fields of the current repeater row.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP
{
    public partial class pledgerequest_aspx : global::PledgeRequest
    {
        #region Pledge View

        /// <summary>
        /// Closing markup for the span and div around the margin total label. It only forms valid
        /// HTML when added right after that label, which is where the pledge view builder places
        /// it.
        /// </summary>
        private LiteralControl BuildMarginCloseLiteral()
        {
            return new LiteralControl("\r\n                                </span>\r\n                        </div>\r\n                            ");
        }

        /// <summary>
        /// Ends the preceding div and opens a centered div with a top margin to hold the Pledge
        /// button. BuildPledgeButtonCloseLiteral must follow the button to close this div.
        /// </summary>
        private LiteralControl BuildPledgeButtonOpenLiteral()
        {
            return new LiteralControl("\r\n                    </div>\r\n                        <div class=\"txt-ctr m-t-10\">\r\n                            ");
        }

        /// <summary>
        /// Creates the Pledge submit button, records it in the btnPledge page field and wires its
        /// server-side click to SubmitForm.
        /// </summary>
        private Button BuildPledgeButton()
        {
            Button button = new Button();
            btnPledge = button;
            // The theme skin is applied before any property is set, so the ID, text, script and
            // class set below override skin values rather than being overwritten by them.
            button.ApplyStyleSheetSkin(this);
            button.ID = "btnPledge";
            button.Text = "Pledge";
            // The browser posts back only when validate() returns true. A false return cancels the
            // submit, so SubmitForm never runs for that click.
            button.OnClientClick = "return validate();";
            ((IAttributeAccessor)button).SetAttribute("class", "pledge-tabs active m-l-15");
            button.Click += new EventHandler(SubmitForm);
            return button;
        }

        private LiteralControl BuildPledgeButtonCloseLiteral()
        {
            return new LiteralControl("\r\n                        </div>\r\n                        ");
        }

        private LiteralControl BuildClearLiteral()
        {
            return new LiteralControl("\r\n                <div class=\"clear\"></div>\r\n                ");
        }

        private LiteralControl BuildLoadingOpenLiteral()
        {
            // Markup for a loading panel shown with a redirect message. BuildLoadingCloseLiteral
            // supplies its spinner image and closing div, so the two must stay adjacent.
            return new LiteralControl("\r\n                <div class=\"loading\" align=\"center\">\r\n                            Redirecting to CDSL/NSDL...<br />\r\n                            ");
        }

        private LiteralControl BuildLoadingCloseLiteral()
        {
            return new LiteralControl("\r\n                    <br />\r\n                    <img src=\"images/loader.gif\" alt=\"\" />\r\n                </div>\r\n                ");
        }

        private LiteralControl BuildNoteOpenLiteral()
        {
            // Opens the bottom panel, the note box and an unordered list. Every element opened
            // here is closed by BuildNoteCloseLiteral, which the view builder adds last.
            return new LiteralControl("\r\n                <div class=\"pledge-btm-panel\">\r\n                    <div class=\"pledge-note\">\r\n                        <div class=\"note-title\">Note:</div>\r\n                        <div class=\"note-points\">\r\n                                    <ul>\r\n                                        ");
        }

        private LiteralControl BuildDisclaimerIndentLiteral()
        {
            return new LiteralControl("\r\n                                ");
        }

        /// <summary>
        /// Creates the disclaimer label and stores it in lblDisclaimer, so page code can set its
        /// text later. The note literals place it inside the note list.
        /// </summary>
        private Label BuildDisclaimerLabel()
        {
            Label label = new Label();
            lblDisclaimer = label;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblDisclaimer";
            label.CssClass = "color-text";
            return label;
        }

        private LiteralControl BuildNoteSpacingLiteral()
        {
            return new LiteralControl("\r\n                             ");
        }

        /// <summary>
        /// A single space between the spacing and indent literals, kept so the rendered whitespace
        /// between list items matches the markup.
        /// </summary>
        private LiteralControl BuildNoteSpaceLiteral()
        {
            return new LiteralControl(" ");
        }

        private LiteralControl BuildNoteIndentLiteral()
        {
            return new LiteralControl("\r\n                                ");
        }

        private LiteralControl BuildNoteCloseLiteral()
        {
            return new LiteralControl("\r\n                            </ul>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n\r\n                ");
        }

        /// <summary>
        /// Assembles the pledge view from earlier-built controls and the literals above. The View
        /// is stored in PledgeView so a containing MultiView or page code can switch to it by
        /// reference.
        /// </summary>
        private View __BuildControlPledgeView()
        {
            View view = new View();
            PledgeView = view;
            view.ID = "PledgeView";

            // Children render in the order they are added. The literals open and close HTML
            // elements around the controls between them, so moving one call breaks the nesting of
            // the output.
            IParserAccessor parser = view;
            parser.AddParsedSubObject(__BuildControl__control17());
            parser.AddParsedSubObject(__BuildControlpledgeDisclaimerPage());
            parser.AddParsedSubObject(__BuildControl__control19());
            parser.AddParsedSubObject(__BuildControltxtSearch());
            parser.AddParsedSubObject(__BuildControl__control20());
            parser.AddParsedSubObject(__BuildControlbtnSearch());
            parser.AddParsedSubObject(__BuildControl__control21());
            parser.AddParsedSubObject(__BuildControlrptPledge());
            parser.AddParsedSubObject(__BuildControl__control83());
            parser.AddParsedSubObject(__BuildControl__control84());
            parser.AddParsedSubObject(__BuildControl__control85());
            parser.AddParsedSubObject(__BuildControllblTotColMargin());
            parser.AddParsedSubObject(BuildMarginCloseLiteral());
            parser.AddParsedSubObject(BuildPledgeButtonOpenLiteral());
            parser.AddParsedSubObject(BuildPledgeButton());
            parser.AddParsedSubObject(BuildPledgeButtonCloseLiteral());
            parser.AddParsedSubObject(BuildClearLiteral());
            parser.AddParsedSubObject(BuildLoadingOpenLiteral());
            parser.AddParsedSubObject(BuildLoadingCloseLiteral());
            parser.AddParsedSubObject(BuildNoteOpenLiteral());
            parser.AddParsedSubObject(BuildDisclaimerIndentLiteral());
            parser.AddParsedSubObject(BuildDisclaimerLabel());
            parser.AddParsedSubObject(BuildNoteSpacingLiteral());
            parser.AddParsedSubObject(BuildNoteSpaceLiteral());
            parser.AddParsedSubObject(BuildNoteIndentLiteral());
            parser.AddParsedSubObject(BuildNoteCloseLiteral());

            return view;
        }

        #endregion

        #region Unpledge View

        private LiteralControl __BuildControl__control98()
        {
            return new LiteralControl("\r\n                ");
        }

        private LiteralControl __BuildControl__control99()
        {
            // Opens the unpledge container and its top panel. The later literals in this region
            // close these divs, so the sequence must be kept together.
            return new LiteralControl("\r\n\r\n                    <div class=\"pledge-container\">\r\n                        <div class=\"pledge-top-panel\">\r\n                            ");
        }

        private LiteralControl __BuildControl__control100()
        {
            return new LiteralControl("\r\n                            <div class=\"searchbar-container\">\r\n                                ");
        }

        /// <summary>
        /// Creates the unpledge search box and stores it in txtSearch1, so searchClick and other
        /// page code can read the typed text.
        /// </summary>
        private TextBox __BuildControltxtSearch1()
        {
            TextBox textBox = new TextBox();
            txtSearch1 = textBox;
            textBox.ApplyStyleSheetSkin(this);
            textBox.ID = "txtSearch1";
            textBox.CssClass = "search-field";
            ((IAttributeAccessor)textBox).SetAttribute("placeholder", "SEARCH HOLDINGS");
            return textBox;
        }

        private LiteralControl __BuildControl__control101()
        {
            return new LiteralControl("\r\n                                ");
        }

        /// <summary>
        /// Creates the unpledge Search button. It is stored in btnSearch1, and a click posts back
        /// to the page's searchClick handler.
        /// </summary>
        private Button __BuildControlbtnSearch1()
        {
            Button button = new Button();
            btnSearch1 = button;
            button.ApplyStyleSheetSkin(this);
            button.ID = "btnSearch1";
            button.Text = "Search";
            ((IAttributeAccessor)button).SetAttribute("class", "search-btn");
            button.Click += new EventHandler(searchClick);
            return button;
        }

        private LiteralControl __BuildControl__control102()
        {
            // Closes the search bar and top panel, adds a clearing div, then opens the mid panel
            // and table container that hold the unpledge repeater.
            return new LiteralControl("\r\n                            </div>\r\n                        </div>\r\n\r\n                        <div class=\"clear\"></div>\r\n                        <div id=\"div_rptUnpledge\" class=\"pledge-mid-panel\">\r\n                            <div class=\"table-container\">\r\n\r\n                                ");
        }

        #endregion

        #region Unpledge Header Template

        private LiteralControl BuildUnpledgeHeaderOpenLiteral()
        {
            // Template literals set TemplateControl to the page, so that Eval calls and relative
            // paths inside the template resolve against this page.
            LiteralControl literal = new LiteralControl("\r\n                                        <div class=\"table-header\">\r\n                                            <div class=\"col-1 txt-lft\">\r\n                                                <div class=\"option checkbox\">\r\n                                                    ");
            literal.TemplateControl = this;
            return literal;
        }

        /// <summary>
        /// Builds the header select-all checkbox. It is not stored in a page field, since each
        /// template instance creates its own copy. Code reaching it must look it up by ID within
        /// its container.
        /// </summary>
        private CheckBox BuildUnpledgeHeaderCheckBox()
        {
            CheckBox checkBox = new CheckBox();
            checkBox.TemplateControl = this;
            checkBox.ApplyStyleSheetSkin(this);
            checkBox.ID = "cbUnpledge";
            ((IAttributeAccessor)checkBox).SetAttribute("onclick", "HeaderCheckBoxClick(this, 'unpledge');");
            checkBox.CssClass = "flt-lft";
            return checkBox;
        }

        private LiteralControl BuildUnpledgeHeaderColumnsLiteral()
        {
            // Header columns: the col-3 PLEDGED QTY cell uses visibility hidden, which keeps its
            // width in the layout so header columns line up with the item rows' hidden col-3 cell.
            LiteralControl literal = new LiteralControl("\r\n                                                </div>\r\n                                            </div>\r\n                                            <div class=\"col-2 txt-lft waveUnpledge\">\r\n                                                <div class=\"scripdetails\">\r\n                                                    <label class=\"scriplabel\">SCRIP NAME</label>\r\n                                                </div>\r\n                                            </div>\r\n                                            <div class=\"col-3 txt-ctr waveUnpledge\" style=\"visibility: hidden\">\r\n                                                <div class=\"scrip-label txt-rgt\">PLEDGED QTY</div>\r\n                                            </div>\r\n                                            <div class=\"col-4 txt-ctr waveUnpledge\">\r\n                                                ");
            literal.TemplateControl = this;
            return literal;
        }

        private LiteralControl BuildUnpledgeHeaderCloseLiteral()
        {
            LiteralControl literal = new LiteralControl("\r\n                                                <div class=\"scrip-label txt-rgt\">PLEDGED QTY</div>\r\n                                            </div>\r\n                                            <div class=\"col-4 txt-ctr waveUnpledge\">\r\n                                                <div class=\"scrip-label txt-rgt\">QTY TO UNPLEDGE</div>\r\n                                            </div>\r\n                                        </div>\r\n                                        <div class=\"clear\"></div>\r\n                                    ");
            literal.TemplateControl = this;
            return literal;
        }

        /// <summary>
        /// Fills the given container with the header template's four parts, in order. The repeater
        /// calls this once for each header it instantiates, so each gets fresh controls.
        /// </summary>
        private void __BuildControl__control103(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(BuildUnpledgeHeaderOpenLiteral());
            parser.AddParsedSubObject(BuildUnpledgeHeaderCheckBox());
            parser.AddParsedSubObject(BuildUnpledgeHeaderColumnsLiteral());
            parser.AddParsedSubObject(BuildUnpledgeHeaderCloseLiteral());
        }

        #endregion

        #region Unpledge Item Template

        private LiteralControl __BuildControl__control109()
        {
            // Opens one table row and its checkbox cell for a repeater item.
            LiteralControl literal = new LiteralControl("\r\n                                        <div class=\"table-item\">\r\n                                            <div class=\"col-1 txt-lft\">\r\n                                                <div class=\"option checkbox\">\r\n                                                    ");
            literal.TemplateControl = this;
            return literal;
        }

        /// <summary>
        /// Per-row selection checkbox with ID cbScrip. Repeater naming containers keep this ID
        /// unique in the rendered page across rows.
        /// </summary>
        private CheckBox __BuildControl__control110()
        {
            CheckBox checkBox = new CheckBox();
            checkBox.TemplateControl = this;
            checkBox.ApplyStyleSheetSkin(this);
            checkBox.ID = "cbScrip";
            ((IAttributeAccessor)checkBox).SetAttribute("onclick", "rowCheckboxClick('unpledge')");
            return checkBox;
        }

        private LiteralControl __BuildControl__control111()
        {
            LiteralControl literal = new LiteralControl("\r\n                                                </div>\r\n                                            </div>\r\n                                            <div class=\"col-2 txt-lft waveUnpledge\">\r\n                                                <div class=\"scripdetails\">\r\n                                                    ");
            literal.TemplateControl = this;
            return literal;
        }

        /// <summary>
        /// Row label for the scrip name. Its text is filled only during data binding, through
        /// BindScripName.
        /// </summary>
        private Label __BuildControl__control112()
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
        /// Reads sScripName from the data item on the page's current data-binding context. Eval
        /// resolves against the item being bound, so this works only while the repeater is binding.
        /// </summary>
        private void BindScripName(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            // Without a current data item, such as when DataBind runs outside the repeater's item
            // binding, the label keeps its existing text.
            if (Page.GetDataItem() != null)
            {
                label.Text = Convert.ToString(Eval("sScripName"), CultureInfo.CurrentCulture);
            }
        }

        private LiteralControl __BuildControl__control113()
        {
            LiteralControl literal = new LiteralControl("\r\n                                                    ");
            literal.TemplateControl = this;
            return literal;
        }

        /// <summary>
        /// Hidden field that carries the row's sISIN value into the rendered form, so a postback
        /// can tell which scrip each checked row refers to.
        /// </summary>
        private HiddenField __BuildControl__control114()
        {
            HiddenField hiddenField = new HiddenField();
            hiddenField.TemplateControl = this;
            hiddenField.ID = "hfISIN";
            hiddenField.DataBinding += new EventHandler(BindIsin);
            return hiddenField;
        }

        /// <summary>
        /// Same guard as BindScripName. A null data item leaves Value unchanged. A null field value
        /// becomes an empty string through Convert.ToString.
        /// </summary>
        private void BindIsin(object sender, EventArgs e)
        {
            HiddenField hiddenField = (HiddenField)sender;
            if (Page.GetDataItem() != null)
            {
                hiddenField.Value = Convert.ToString(Eval("sISIN"), CultureInfo.CurrentCulture);
            }
        }

        private LiteralControl __BuildControl__control115()
        {
            // Opens the hidden col-3 cell that holds the pledged quantity, matching the header's
            // hidden column.
            LiteralControl literal = new LiteralControl("\r\n                                                </div>\r\n                                            </div>\r\n                                            <div class=\"col-3 txt-ctr waveUnpledge\" style=\"visibility: hidden\">\r\n                                                <div class=\"scrip-value txt-rgt\">\r\n                                                    ");
            literal.TemplateControl = this;
            return literal;
        }

        private Label __BuildControl__control116()
        {
            Label label = new Label();
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblPledgedQty";
            label.DataBinding += new EventHandler(BindPledgedQty);
            return label;
        }

        /// <summary>
        /// Reads nPledgedQuantity straight from the enclosing RepeaterItem's DataItem, without the
        /// page-level guard. The label must sit directly in a RepeaterItem, or the cast throws.
        /// </summary>
        private void BindPledgedQty(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            RepeaterItem item = (RepeaterItem)label.BindingContainer;
            // Formatting follows the current culture. For example, 150 renders as "150", while a
            // decimal 1.5 renders as "1,5" in a culture that uses a comma separator.
            label.Text = Convert.ToString(DataBinder.Eval(item.DataItem, "nPledgedQuantity"), CultureInfo.CurrentCulture);
        }

        private LiteralControl __BuildControl__control117()
        {
            LiteralControl literal = new LiteralControl("\r\n                                                </div>\r\n                                            </div>\r\n                                            <div class=\"col-4 txt-ctr waveUnpledge\">\r\n                                                <div class=\"scrip-value txt-rgt\">\r\n                                                    ");
            literal.TemplateControl = this;
            return literal;
        }

        private Label __BuildControl__control118()
        {
            Label label = new Label();
            label.TemplateControl = this;
            label.ApplyStyleSheetSkin(this);
            label.ID = "lblAvailableQty";
            label.CssClass = "p-r-5";
            label.DataBinding += new EventHandler(BindAvailableQty);
            return label;
        }

        /// <summary>
        /// Fills lblAvailableQty from the row's nUnPledgedReqQuantity field, using the same
        /// RepeaterItem lookup and culture formatting as BindPledgedQty.
        /// </summary>
        private void BindAvailableQty(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            RepeaterItem item = (RepeaterItem)label.BindingContainer;
            label.Text = Convert.ToString(DataBinder.Eval(item.DataItem, "nUnPledgedReqQuantity"), CultureInfo.CurrentCulture);
        }

        private LiteralControl __BuildControl__control119()
        {
            // Closes the quantity cells opened after the available-quantity label and leaves the
            // row open for the following markup.
            LiteralControl literal = new LiteralControl("\r\n                                                </div>\r\n                                            </div>\r\n                                            ");
            literal.TemplateControl = this;
            return literal;
        }

        private LiteralControl __BuildControl__control120()
        {
            // Opens a right-aligned col-4 cell. The markup that follows must close it before the
            // row's closing div.
            LiteralControl literal = new LiteralControl("\r\n                                            <div class=\"col-4 txt-rgt waveUnpledge\">\r\n                                                ");
            literal.TemplateControl = this;
            return literal;
        }

        #endregion
    }
}
