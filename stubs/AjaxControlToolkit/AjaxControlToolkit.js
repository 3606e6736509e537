// Stand-in for AjaxControlToolkit's client script: tabs, modal pop-up and drop-down, without other libraries.
var AjaxControlToolkitTabs = {
    init: function (id) {
        var box = document.getElementById(id);
        if (!box || box.getAttribute('data-tabs-bound')) return;
        box.setAttribute('data-tabs-bound', '1');
        if (!document.getElementById('ajax__tab_style')) {
            var style = document.createElement('style');
            style.id = 'ajax__tab_style';
            style.textContent = '.ajax__tab_header a{display:inline-block;padding:3px 10px;margin-right:2px;border:1px solid #999;border-bottom:none;text-decoration:none;color:#000;background:#eee}'
                + '.ajax__tab_header a.ajax__tab_active{background:#fff;font-weight:bold}.ajax__tab_body{border:1px solid #999;padding:6px}';
            document.getElementsByTagName('head')[0].appendChild(style);
        }
        var headers = box.querySelectorAll('.ajax__tab_header > a');
        for (var i = 0; i < headers.length; i++) {
            headers[i].onclick = function () {
                AjaxControlToolkitTabs.select(id, this.getAttribute('data-tab'));
                return false;
            };
        }
    },
    select: function (id, index) {
        var box = document.getElementById(id);
        var headers = box.querySelectorAll('.ajax__tab_header > a');
        for (var i = 0; i < headers.length; i++) {
            var on = headers[i].getAttribute('data-tab') == index;
            headers[i].className = on ? 'ajax__tab_tab ajax__tab_active' : 'ajax__tab_tab';
        }
        var panels = box.querySelectorAll('.ajax__tab_body > .ajax__tab_panel');
        for (var j = 0; j < panels.length; j++) {
            panels[j].style.display = panels[j].getAttribute('data-tab') == index ? '' : 'none';
        }
        document.getElementById(id + '_ActiveTabIndex').value = index;
    }
};

var AjaxControlToolkitModal = {
    init: function (target, popup, ok, cancel, backgroundCss, shown) {
        var panel = document.getElementById(popup);
        if (!panel) return;
        var background = document.getElementById(popup + '_background');
        if (!background) {
            background = document.createElement('div');
            background.id = popup + '_background';
            background.className = backgroundCss;
            background.style.cssText = 'position:fixed;left:0;top:0;width:100%;height:100%;z-index:10000;display:none;';
            if (!backgroundCss) {
                background.style.backgroundColor = 'rgba(0,0,0,0.4)';
            }
            panel.parentNode.insertBefore(background, panel);
        }
        var show = function () {
            background.style.display = 'block';
            panel.style.display = 'block';
            panel.style.position = 'fixed';
            panel.style.zIndex = 10001;
            panel.style.left = Math.max(0, (window.innerWidth - panel.offsetWidth) / 2) + 'px';
            panel.style.top = Math.max(0, (window.innerHeight - panel.offsetHeight) / 2) + 'px';
            return false;
        };
        var hide = function () {
            background.style.display = 'none';
            panel.style.display = 'none';
        };
        var bind = function (id, handler) {
            var element = id && document.getElementById(id);
            if (element) element.onclick = handler;
        };
        bind(target, show);
        bind(ok, function () { hide(); return true; });
        bind(cancel, function () { hide(); return false; });
        if (shown) show(); else hide();
    }
};

var AjaxControlToolkitDropDown = {
    init: function (target, dropDown) {
        var element = document.getElementById(target);
        var panel = document.getElementById(dropDown);
        if (!element || !panel) return;
        panel.style.display = 'none';
        panel.style.position = 'absolute';
        panel.style.zIndex = 10000;
        element.style.cursor = 'pointer';
        element.addEventListener('click', function (e) {
            var box = element.getBoundingClientRect();
            panel.style.left = (box.left + window.pageXOffset) + 'px';
            panel.style.top = (box.bottom + window.pageYOffset) + 'px';
            panel.style.display = panel.style.display == 'none' ? 'block' : 'none';
            e.stopPropagation();
        });
        document.addEventListener('click', function (e) {
            if (!panel.contains(e.target)) panel.style.display = 'none';
        });
    }
};
