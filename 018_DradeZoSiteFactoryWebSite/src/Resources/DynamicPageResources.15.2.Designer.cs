namespace Resources
{
    internal partial class DynamicPageResources
    {
        
        internal static string User_UserFriend_FriendGroup_ErrorPurview
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_ErrUser
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_ErrUser", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_Modify
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_Modify", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_ModifyUser
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_ModifyUser", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_SuccessMsg
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_SuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_UpdateErr
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_UpdateErr", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_UpdateIDErr
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_UpdateIDErr", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendGroup_UpdateSuccess
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendGroup_UpdateSuccess", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendManage_BatchMoveErr
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendManage_BatchMoveErr", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendManage_BatchMoveSuccess
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendManage_BatchMoveSuccess", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_FriendManage_ChooseGroup
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendManage_ChooseGroup", resourceCulture);
            }
        }

        internal static string User_UserFriend_FriendManage_ChooseGroup1
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendManage_ChooseGroup1", resourceCulture);
            }
        }

        internal static string User_UserFriend_FriendManage_ErrorPurview
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendManage_ErrorPurview", resourceCulture);
            }
        }

        internal static string User_UserFriend_FriendManage_ErrUser
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendManage_ErrUser", resourceCulture);
            }
        }

        internal static string User_UserFriend_FriendManage_SuccessBatchDelete
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_FriendManage_SuccessBatchDelete", resourceCulture);
            }
        }

        internal static string User_UserFriend_Friend_AddSuccess
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_AddSuccess", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_AddSuccessMsg
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_AddSuccessMsg", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_DataBaseErr
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_DataBaseErr", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_ErrMsgId
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_ErrMsgId", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_ErrMsgName
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_ErrMsgName", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_ErrorPurview
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_ErrorPurview", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_LI
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_LI", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_Msg
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_Msg", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_MsgUser
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_MsgUser", resourceCulture);
            }
        }
        
        internal static string User_UserFriend_Friend_Users
        {
            get
            {
                return ResourceManager.GetString("User_UserFriend_Friend_Users", resourceCulture);
            }
        }
        
        internal static string User_UserInfo_CompanyOption
        {
            get
            {
                return ResourceManager.GetString("User_UserInfo_CompanyOption", resourceCulture);
            }
        }
        
        internal static string User_UserInfo_UserOption
        {
            get
            {
                return ResourceManager.GetString("User_UserInfo_UserOption", resourceCulture);
            }
        }
        
        internal static string User_UsersList_ErrMsg
        {
            get
            {
                return ResourceManager.GetString("User_UsersList_ErrMsg", resourceCulture);
            }
        }
        
        internal static string User_UsersList_LoginPurview
        {
            get
            {
                return ResourceManager.GetString("User_UsersList_LoginPurview", resourceCulture);
            }
        }
    }
}
