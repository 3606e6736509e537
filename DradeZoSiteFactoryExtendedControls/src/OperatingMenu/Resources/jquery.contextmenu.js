/*
 * jquery.contextmenu.js: the menu plugin of ContextMenu and DropdownMenu.
 * $(triggers).contextMenu('#menu', options) shows the hidden menu block '#menu' (a div holding a ul)
 * on the trigger event of each trigger element and hides it on the next click elsewhere or on Escape.
 * options: shadow (true), onBinding(trigger) called once for each trigger when it is bound,
 * triggerEvent ('contextmenu'), menuOffset ('under' shows the menu below the trigger; otherwise at the mouse),
 * menuStyle, itemStyle, itemHoverStyle (css objects for the ul and its items),
 * itemCssClass, itemHoverCssClass (classes of the items, and of the item under the mouse).
 * A li holding a ul.submenu opens that list to its right on hover.
 * The menus' own script calls jQuery as $$, which is defined here when the page has not.
 */
(function ($) {
    window.$$ = window.$$ || $;

    var openMenu = null;

    function hideMenu() {
        if (openMenu) {
            openMenu.hide();
            openMenu.find('ul.submenu').hide();
            openMenu = null;
        }
    }

    $(document).bind('click', hideMenu).bind('keydown', function (e) {
        if (e.keyCode == 27) {
            hideMenu();
        }
    });

    function prepareMenu(menu, o) {
        if (menu.data('contextMenuReady')) {
            return;
        }
        menu.data('contextMenuReady', true);
        menu.addClass('jq-contextmenu').css({ position: 'absolute', zIndex: 10000 });
        if (o.shadow) {
            menu.css('box-shadow', '2px 2px 5px rgba(0,0,0,0.4)');
        }
        var lists = menu.find('ul');
        var items = lists.children('li').not('.separator');
        menu.children('ul').css(o.menuStyle || {});
        items.css(o.itemStyle || {}).addClass(o.itemCssClass || '');
        items.hover(function () {
            $(this).css(o.itemHoverStyle || {}).addClass(o.itemHoverCssClass || '');
            var sub = $(this).children('ul.submenu');
            if (sub.length) {
                sub.css({ left: $(this).outerWidth() - 2, top: 0 }).show();
            }
        }, function () {
            $(this).removeClass(o.itemHoverCssClass || '');
            if (o.itemHoverStyle) {
                for (var name in o.itemHoverStyle) {
                    $(this).css(name, '');
                }
                $(this).css(o.itemStyle || {});
            }
            $(this).children('ul.submenu').hide();
        });
    }

    $.fn.contextMenu = function (menuSelector, options) {
        var o = $.extend({ shadow: true, triggerEvent: 'contextmenu' }, options);
        var menu = $(menuSelector);
        prepareMenu(menu, o);
        return this.each(function () {
            var trigger = this;
            if (o.onBinding) {
                o.onBinding(trigger);
            }
            $(trigger).bind(o.triggerEvent, function (e) {
                hideMenu();
                var left = e.pageX, top = e.pageY;
                if (o.menuOffset == 'under') {
                    var place = $(trigger).offset();
                    left = place.left;
                    top = place.top + $(trigger).outerHeight();
                }
                menu.show().offset({ left: left, top: top });
                openMenu = menu;
                e.stopPropagation();
                return false;
            });
        });
    };

    if (!document.getElementById('jq-contextmenu-style')) {
        $('<style id="jq-contextmenu-style" type="text/css">'
            + '.jq-contextmenu ul{list-style:none;margin:0;padding:2px;background:#fff;border:1px solid #999}'
            + '.jq-contextmenu li{padding:3px 8px;white-space:nowrap;cursor:pointer;position:relative}'
            + '.jq-contextmenu li a{color:#000}'
            + '.jq-contextmenu li.separator{padding:0;margin:2px 0;height:0;border-top:1px solid #ccc;overflow:hidden}'
            + '.jq-contextmenu ul.submenu{min-width:100px}'
            + '</style>').appendTo('head');
    }
})(jQuery);
