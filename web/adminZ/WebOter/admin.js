// The few lines of script that the admin pages' generated HTML calls.
function light_bar(row, kind) {
    row.style.backgroundColor = kind == 'ovr' ? '#ffffcc' : (kind == 'clk' ? '#ccffcc' : '');
}
// DDPage: go to the chosen page, keeping the other query values.
function goPage(page) {
    var q = location.search.substring(1).split('&').filter(function (s) { return s && s.indexOf('Pageid=') != 0; });
    q.push('Pageid=' + page);
    location.search = '?' + q.join('&');
}
function User_Delete() {
    return confirm('确定要删除这一期吗？');
}
// WebAwardNext's 删除 link: posts the schedule row's SysId back to the page, which deletes it.
function del_WinNoRow(id) {
    if (!confirm('确定要删除这一期吗？')) return;
    var f = document.forms[0];
    f.DelWinNoRow.value = id;
    f.submit();
}
// ztoday_chip_list: opens the bet's edit page for the same game in a frame on the page.
function show_more(args) {
    var f = document.getElementById('more_frame');
    if (!f) {
        f = document.createElement('iframe');
        f.id = 'more_frame';
        f.style.width = '100%';
        f.style.height = '260px';
        document.body.appendChild(f);
    }
    f.src = 'admin_EditChip.aspx?gt=' + new URLSearchParams(location.search).get('gt') + '&' + args;
}
// webAwardRecordAdd_Sd: TmNoN counts the digits filled in.
function count_digits() {
    var n = 0;
    for (var i = 1; i <= 3; i++) if (document.getElementById('TextBox' + i).value != '') n++;
    document.getElementById('TmNoN').value = n;
}
