using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 问答设置
    /// </summary>
    [Serializable]
    public class QAConfig
    {
        /// <summary>
        /// 是否允许匿名提问
        /// </summary>
        public bool IsAnonymity { get; set; }

        /// <summary>
        /// 是否允许回答自己的问题
        /// </summary>
        public bool IsAnswerSelf { get; set; }

        /// <summary>
        /// 每个问题是否只能回答一次
        /// </summary>
        public bool IsAnswerOne { get; set; }

        /// <summary>
        /// 匿名提问扣的积分
        /// </summary>
        public int AnonymityQuestionPoint { get; set; }

        /// <summary>
        /// 回答问题得的积分
        /// </summary>
        public int AnswerPoint { get; set; }

        /// <summary>
        /// 答案被采纳得的积分
        /// </summary>
        public int AcceptPoint { get; set; }

        /// <summary>
        /// 评论得的积分
        /// </summary>
        public int CommentPoint { get; set; }

        /// <summary>
        /// 问题被删除扣的积分
        /// </summary>
        public int BeDeleteQuestionPoint { get; set; }

        /// <summary>
        /// 回答被删除扣的积分
        /// </summary>
        public int BeDeleteAnswerPoint { get; set; }

        /// <summary>
        /// 评论被删除扣的积分
        /// </summary>
        public int BeDeleteCommentPoint { get; set; }

        /// <summary>
        /// 问题被推荐得的积分
        /// </summary>
        public int RecommendQuestionPoint { get; set; }

        /// <summary>
        /// 回答被推荐得的积分
        /// </summary>
        public int RecommendAnswerPoint { get; set; }
    }
}
