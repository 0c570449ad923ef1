// Client side of PledgeRequest.aspx: row selection, quantity boxes and the submit checks.

function tableRows(kind) {
    return $(kind === 'Pledge' ? '#div_rptPledge .table-item' : '#div_rptUnpledge .table-item');
}

// A checkbox with a class or attributes is rendered inside a span that carries the onclick.
function isTicked(element) {
    return $(element).find('input:checkbox').addBack('input:checkbox').prop('checked') === true;
}

function tickedRows(kind) {
    return tableRows(kind).filter(function () {
        return isTicked(this);
    });
}

function HeaderCheckBoxClick(box, kind) {
    tableRows(kind).find('input:checkbox').prop('checked', isTicked(box));
    rowCheckboxClick(kind);
}

function rowCheckboxClick(kind) {
    tableRows(kind).each(function () {
        $(this).find('.qty-field, .col-text, .col-margin').css('display', isTicked(this) ? 'block' : 'none');
    });
}

function validate() {
    var rows = tickedRows('Pledge');
    if (rows.length === 0) {
        alert('Please select at least one scrip');
        return false;
    }
    if (rows.length > 50) {
        alert('Only 50 scrips selection is allowed');
        return false;
    }
    for (var i = 0; i < rows.length; i++) {
        var row = $(rows[i]);
        var name = $.trim(row.find('.scripname').text());
        var qty = $.trim(row.find('.qty-field').val());
        var free = parseInt(row.find('.free-qty').text().replace(/,/g, ''), 10) || 0;
        if (!/^\d+$/.test(qty) || parseInt(qty, 10) === 0) {
            alert('Quantity should be greater than zero for the scrip ' + name);
            return false;
        }
        if (parseInt(qty, 10) > free) {
            alert('Quantity should not be more than the free quantity (' + free + ') for the scrip ' + name);
            return false;
        }
    }
    $('.loading').show();
    return true;
}

function validateUnpledge() {
    var rows = tickedRows('unpledge');
    if (rows.length === 0) {
        alert('Please select at least one scrip');
        return false;
    }
    for (var i = 0; i < rows.length; i++) {
        if ($.trim($(rows[i]).find('.qty-field').val()) === '') {
            alert('Please enter the quantity to unpledge for the scrip ' + $.trim($(rows[i]).find('.scripname').text()));
            return false;
        }
    }
    return true;
}

// Focus-out of the search box: searches again only when the text differs from the last search.
function searchScrip() {
    if ($('#txtSearch').val() !== $('#hfLastSearched').val()) {
        $('#btnSearch').click();
    }
}

function HideLoader() {
    $('.loading').hide();
}

// After a postback the server renders every row's quantity box hidden: show the ticked ones again.
$(function () {
    rowCheckboxClick('Pledge');
    rowCheckboxClick('unpledge');
});
