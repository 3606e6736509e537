using System;

namespace DradeZo.Framework.Common
{
    /// <summary>
    /// ChineseSpell.MakeSpellCode 的选项，可组合。
    /// </summary>
    [Flags]
    public enum SpellOptions
    {
        /// <summary>
        /// 每个汉字只取拼音首字母。
        /// </summary>
        FirstLetterOnly = 1,

        /// <summary>
        /// 查不到拼音的汉字写成 "?"，否则略去。
        /// </summary>
        TranslateUnknowWordToInterrogation = 2,

        /// <summary>
        /// 保留英文以外的 Unicode 字母，否则略去。
        /// </summary>
        EnableUnicodeLetter = 4
    }
}
