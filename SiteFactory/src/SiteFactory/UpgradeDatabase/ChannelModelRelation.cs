/*
 * Holds one channel's mapping to a content model: module type, model ID, table name, item name,
 * content-label name and whether the channel had custom fields. Every value comes from a
 * constructor and is read-only.
 */
using System;

namespace SiteFactory.UpgradeDatabase
{
    public class ChannelModelRelation
    {
        private Int32 m_ChannelId;
        private Int32 m_ModuleType;
        private Int32 m_ModelId;
        private string m_TableName;

        /// <summary>
        /// Sets only the channel ID; ChannelIDComparer compares nothing else, so this is enough for
        /// a search key.
        /// </summary>
        public ChannelModelRelation(Int32 channelId)
        {
            m_ChannelId = channelId;
        }

        private string m_ItemName;
        private string m_ItemContentLabelName;

        /// <summary>
        /// When true, PredicateItemName never lets another channel reuse this model.
        /// </summary>
        private bool m_HasCustomField;

        public ChannelModelRelation(Int32 channelId, Int32 moduleType, Int32 modelId, string tableName, string itemName, string itemContentLabelName, bool hasCustomField)
        {
            m_ChannelId = channelId;
            m_ModuleType = moduleType;
            m_ModelId = modelId;
            m_TableName = tableName;
            m_ItemName = itemName;
            m_HasCustomField = hasCustomField;
            m_ItemContentLabelName = itemContentLabelName;
        }

        public Int32 ChannelId
        {
            get { return m_ChannelId; }
        }

        public Int32 ModuleType
        {
            get { return m_ModuleType; }
        }

        public Int32 ModelId
        {
            get { return m_ModelId; }
        }

        public string TableName
        {
            get { return m_TableName; }
        }

        public string ItemName
        {
            get { return m_ItemName; }
        }

        public string ItemContentLabelName
        {
            get { return m_ItemContentLabelName; }
        }

        public bool HasCustomField
        {
            get { return m_HasCustomField; }
        }

    }
}
