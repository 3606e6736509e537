// Client side of DradeZo.Framework.Controls.XLoadTree: a tree whose nodes fetch their children
// from the XML that XTreeCollection writes, and WebFXMenu/WebFXMenuItem, the right-click menu
// that the pages' rightMenu functions build.
function XLoadTreeRender(containerId, iconUrl, root) {
    var list = document.createElement('ul');
    list.className = 'xtree';
    list.style.cssText = 'list-style:none;margin:0;padding:0;font:12px sans-serif;';
    list.appendChild(XLoadTreeNode(root, iconUrl));
    document.getElementById(containerId).appendChild(list);
}

function XLoadTreeAttributes(element) {
    var item = {};
    var names = ['text', 'title', 'action', 'target', 'src', 'nodeId', 'arrModelId', 'arrModelName', 'arrPurview', 'icon', 'expand', 'anchorType'];
    for (var i = 0; i < names.length; i++) {
        item[names[i]] = element.getAttribute(names[i]) || '';
    }
    return item;
}

function XLoadTreeNode(item, iconUrl) {
    var li = document.createElement('li');
    li.style.cssText = 'margin:2px 0;white-space:nowrap;';
    var toggle = document.createElement('span');
    toggle.style.cssText = 'display:inline-block;width:12px;cursor:pointer;font-family:monospace;';
    toggle.textContent = item.src ? '+' : ' ';
    li.appendChild(toggle);
    var icon = document.createElement('img');
    icon.src = iconUrl;
    icon.className = 'xtree-icon ' + item.icon;
    icon.style.cssText = 'width:16px;height:16px;vertical-align:middle;';
    li.appendChild(icon);
    var label;
    if (item.anchorType != '0' && item.action) {
        label = document.createElement('a');
        label.href = item.action;
        label.target = item.target || '_self';
    } else {
        label = document.createElement('span');
    }
    label.textContent = item.text;
    label.title = item.title;
    label.oncontextmenu = function (e) {
        if (typeof rightMenu == 'function') {
            rightMenu(item.nodeId, item.arrModelId, item.arrModelName, e || window.event, '', '', item.arrPurview);
            return false;
        }
        return true;
    };
    li.appendChild(label);
    var children = document.createElement('ul');
    children.style.cssText = 'list-style:none;margin:0;padding-left:16px;display:none;';
    li.appendChild(children);
    var loaded = false;
    toggle.onclick = function () {
        if (!item.src) {
            return;
        }
        var open = children.style.display == 'none';
        children.style.display = open ? 'block' : 'none';
        toggle.textContent = open ? '-' : '+';
        if (open && !loaded) {
            loaded = true;
            XLoadTreeLoad(item.src, children, iconUrl);
        }
    };
    if (item.expand == '1' && item.src) {
        toggle.onclick();
    }
    return li;
}

function XLoadTreeLoad(src, children, iconUrl) {
    var loading = document.createElement('li');
    loading.textContent = '正在加载...';
    children.appendChild(loading);
    var request = new XMLHttpRequest();
    request.open('GET', src, true);
    request.onreadystatechange = function () {
        if (request.readyState != 4) {
            return;
        }
        children.removeChild(loading);
        var xml = request.status == 200 ? request.responseXML : null;
        if (!xml || !xml.documentElement) {
            var error = document.createElement('li');
            error.textContent = '加载失败';
            children.appendChild(error);
            return;
        }
        var nodes = xml.documentElement.childNodes;
        for (var i = 0; i < nodes.length; i++) {
            if (nodes[i].nodeType == 1) {
                children.appendChild(XLoadTreeNode(XLoadTreeAttributes(nodes[i]), iconUrl));
            }
        }
    };
    request.send(null);
}

function XLoadTreeEscape(text) {
    return String(text).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/"/g, '&quot;');
}

function WebFXMenu() {
    this.items = [];
    this.width = 100;
    this.left = 0;
    this.top = 0;
    this.id = 'webfx-menu-' + (++WebFXMenu.count);
}

WebFXMenu.count = 0;

WebFXMenu.prototype.add = function (item) {
    this.items.push(item);
};

WebFXMenu.prototype.toString = function () {
    var html = '<div id="' + this.id + '" style="position:absolute;display:none;z-index:1000;width:' + this.width
        + 'px;background:#fff;border:1px solid #888;padding:2px;font:12px sans-serif;">';
    for (var i = 0; i < this.items.length; i++) {
        var item = this.items[i];
        html += '<a style="display:block;padding:2px 4px;" href="' + XLoadTreeEscape(item.action) + '" title="'
            + XLoadTreeEscape(item.title) + '">' + XLoadTreeEscape(item.text) + '</a>';
    }
    return html + '</div>';
};

WebFXMenu.prototype.show = function () {
    var menu = document.getElementById(this.id);
    menu.style.left = this.left + 'px';
    menu.style.top = this.top + 'px';
    menu.style.display = 'block';
    var hide = function () {
        menu.style.display = 'none';
        document.removeEventListener('click', hide);
    };
    setTimeout(function () { document.addEventListener('click', hide); }, 0);
};

function WebFXMenuItem(text, action, title) {
    this.text = text;
    this.action = action;
    this.title = title || '';
}
