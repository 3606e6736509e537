/*
 * jqDnR.js: dragging and resizing of positioned blocks, and the floating dialog of FloatDivDialog
 * and Controls/FloatingDialog.
 * $(box).jqDrag(handle) moves box while handle is dragged; $(box).jqResize(handle) sizes it.
 * $(dialog).floatForm({controlTag: '#id'}) shows the dialog, centred in the window, when the
 * element controlTag is clicked; it is dragged by its .floatingDialog_handle and closed by
 * its .floatingDialogClose.
 */
(function ($) {
    function dragging(box, handle, resize) {
        $(handle || box).css('cursor', resize ? 'se-resize' : 'move').bind('mousedown', function (e) {
            var start = { x: e.pageX, y: e.pageY, left: box.position().left, top: box.position().top, width: box.width(), height: box.height() };
            $(document).bind('mousemove.jqDnR', function (m) {
                if (resize) {
                    box.css({ width: Math.max(start.width + m.pageX - start.x, 20), height: Math.max(start.height + m.pageY - start.y, 20) });
                } else {
                    box.css({ left: start.left + m.pageX - start.x, top: start.top + m.pageY - start.y });
                }
                return false;
            }).bind('mouseup.jqDnR', function () {
                $(document).unbind('.jqDnR');
            });
            return false;
        });
        return box;
    }

    $.fn.jqDrag = function (handle) {
        return this.each(function () {
            dragging($(this), handle, false);
        });
    };

    $.fn.jqResize = function (handle) {
        return this.each(function () {
            dragging($(this), handle, true);
        });
    };

    $.fn.floatForm = function (options) {
        var o = $.extend({ controlTag: null }, options);
        return this.each(function () {
            var dialog = $(this);
            dialog.css('z-index', 10000).jqDrag(dialog.find('.floatingDialog_handle'));
            dialog.find('.floatingDialogClose').bind('click', function () {
                dialog.hide();
                return false;
            });
            $(o.controlTag).bind('click', function () {
                var win = $(window);
                dialog.show().css({
                    left: Math.max(win.scrollLeft() + (win.width() - dialog.outerWidth()) / 2, 0),
                    top: Math.max(win.scrollTop() + (win.height() - dialog.outerHeight()) / 2, 0)
                });
            });
        });
    };

    if (!document.getElementById('floatingDialog-style')) {
        $('<style id="floatingDialog-style" type="text/css">'
            + '.floatingDialog{background:#fff;border:1px solid #888;box-shadow:2px 2px 6px rgba(0,0,0,0.4)}'
            + '.floatingDialog dl,.floatingDialog dd,.floatingDialog ul{margin:0;padding:0;list-style:none}'
            + '.fdtop{background:#e6eef7;border-bottom:1px solid #aaa;height:24px;line-height:24px}'
            + '.fdtop li.title{padding-left:6px;font-weight:bold}'
            + '.fdtop li.close{float:right;padding-right:6px}'
            + '.floatingDialogClose{display:inline-block;width:14px;height:14px;text-decoration:none;color:#333}'
            + '.floatingDialogClose:after{content:"\\00d7"}'
            + '.floatingDialog_content{padding:4px}'
            + '.fdbottom dt{height:4px}'
            + '</style>').appendTo('head');
    }
})(jQuery);
