// Calendar pop-up of DradeZo.Framework.Controls.DatePicker: DatePickerShow(inputId, format)
// opens a month view under the box; a chosen day is written into the box in the given format
// (yyyy, MM, M, dd, d, HH, H, mm, ss).
var DatePickerBox = null;

function DatePickerFormat(date, format) {
    function pad(n) { return n < 10 ? '0' + n : '' + n; }
    return format.replace(/yyyy|MM|M|dd|d|HH|H|mm|ss/g, function (t) {
        switch (t) {
            case 'yyyy': return date.getFullYear();
            case 'MM': return pad(date.getMonth() + 1);
            case 'M': return date.getMonth() + 1;
            case 'dd': return pad(date.getDate());
            case 'd': return date.getDate();
            case 'HH': return pad(date.getHours());
            case 'H': return date.getHours();
            case 'mm': return pad(date.getMinutes());
            default: return pad(date.getSeconds());
        }
    });
}

function DatePickerParse(text) {
    var m = /^(\d{4})[-\/](\d{1,2})[-\/](\d{1,2})/.exec(text || '');
    return m ? new Date(m[1], m[2] - 1, m[3]) : new Date();
}

function DatePickerShow(inputId, format) {
    var input = document.getElementById(inputId);
    if (!DatePickerBox) {
        DatePickerBox = document.createElement('div');
        DatePickerBox.style.cssText = 'position:absolute;z-index:1000;background:#fff;border:1px solid #888;padding:4px;font:12px sans-serif;';
        document.body.appendChild(DatePickerBox);
        document.addEventListener('mousedown', function (e) {
            for (var n = e.target; n; n = n.parentNode) {
                if (n == DatePickerBox) { return; }
            }
            if (e.target.id != DatePickerBox.inputId) { DatePickerBox.style.display = 'none'; }
        });
    }
    var rect = input.getBoundingClientRect();
    DatePickerBox.style.left = (rect.left + (window.pageXOffset || document.documentElement.scrollLeft)) + 'px';
    DatePickerBox.style.top = (rect.bottom + (window.pageYOffset || document.documentElement.scrollTop)) + 'px';
    DatePickerBox.style.display = 'block';
    DatePickerBox.inputId = inputId;
    DatePickerBox.format = format;
    var d = DatePickerParse(input.value);
    DatePickerMonth(d.getFullYear(), d.getMonth());
}

function DatePickerMonth(year, month) {
    var first = new Date(year, month, 1);
    var days = new Date(year, month + 1, 0).getDate();
    var html = '<table cellspacing="0" cellpadding="2" style="text-align:center;border-collapse:collapse">';
    html += '<tr><td><a href="#" onclick="DatePickerMonth(' + (year - 1) + ',' + month + ');return false;">&laquo;</a></td>'
        + '<td><a href="#" onclick="DatePickerMonth(' + (month == 0 ? year - 1 : year) + ',' + (month == 0 ? 11 : month - 1) + ');return false;">&lsaquo;</a></td>'
        + '<td colspan="3"><b>' + year + '年' + (month + 1) + '月</b></td>'
        + '<td><a href="#" onclick="DatePickerMonth(' + (month == 11 ? year + 1 : year) + ',' + (month == 11 ? 0 : month + 1) + ');return false;">&rsaquo;</a></td>'
        + '<td><a href="#" onclick="DatePickerMonth(' + (year + 1) + ',' + month + ');return false;">&raquo;</a></td></tr><tr>';
    var names = ['日', '一', '二', '三', '四', '五', '六'];
    for (var i = 0; i < 7; i++) { html += '<th>' + names[i] + '</th>'; }
    html += '</tr><tr>';
    for (i = 0; i < first.getDay(); i++) { html += '<td></td>'; }
    for (var day = 1; day <= days; day++) {
        if ((first.getDay() + day - 1) % 7 == 0 && day > 1) { html += '</tr><tr>'; }
        html += '<td><a href="#" onclick="DatePickerSelect(' + year + ',' + month + ',' + day + ');return false;">' + day + '</a></td>';
    }
    html += '</tr><tr><td colspan="4"><a href="#" onclick="DatePickerSelect();return false;">今天</a></td>'
        + '<td colspan="3"><a href="#" onclick="DatePickerClear();return false;">清空</a></td></tr></table>';
    DatePickerBox.innerHTML = html;
}

function DatePickerSelect(year, month, day) {
    var now = new Date();
    var date = year === undefined ? now : new Date(year, month, day, now.getHours(), now.getMinutes(), now.getSeconds());
    DatePickerSet(DatePickerFormat(date, DatePickerBox.format));
}

function DatePickerClear() {
    DatePickerSet('');
}

// Writes the value and raises change, as typing into the box would.
function DatePickerSet(value) {
    var input = document.getElementById(DatePickerBox.inputId);
    input.value = value;
    DatePickerBox.style.display = 'none';
    input.dispatchEvent(new Event('change'));
}
