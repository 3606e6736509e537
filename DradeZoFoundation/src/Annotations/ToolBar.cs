/*
 * Rich text editor toolbar presets, numbered implicitly from Default = 0; None, NoneToolbar and
 * Empty are separate members, as are Simple and SimpleToolBar.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 富文本编辑器的工具栏
    /// </summary>
    public enum ToolBar
    {
        Default,
        None,
        NoneToolbar,
        Empty,
        Basic,
        Simple,
        SimpleToolBar,
        Standard,
        BaseToolBar,
        ContentNode,
        NewsContent,
        SinglePage,
        MultimodeUEditorToolBar,
        UEditorDefault,
        UploadUImage,
        IntegrationOfReleaseTool
    }
}
