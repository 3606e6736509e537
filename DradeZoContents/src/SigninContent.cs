/*
 * Static front end for sign-in content records: each call is passed to one shared data-access
 * object built by the factory. AddSigninContent first sets the sign-in type on the general item
 * and stores the record only if that succeeds, while UpdateSigninContent updates the record and
 * falls back to adding it.
 */
using DradeZo.Model.Contents;

using DradeZo.Enumerations;using DradeZo.IDal.Contents;
using DradeZo.DalFactory;

namespace DradeZo.Contents
{
    public sealed class SigninContent
    {
        /// <summary>
        /// Created once when the class is first used, then shared by every static call below.
        /// </summary>
        private static readonly ISigninContent dal = DataAccess.CreateSigninContent();

        private SigninContent()
        {
        }

        public static bool Add(SigninContentInfo signinContentInfo)
        {
            return dal.Add(signinContentInfo);
        }

        public static bool AddSigninContent(SigninContentInfo signinContentInfo)
        {

            // The record is added only when the sign-in type update on the item succeeds; Add's
            // own result is not checked, so true reports only that first step.
            if (UpdateContentSigninType(signinContentInfo.GeneralId, signinContentInfo.SigninType))
            {
                Add(signinContentInfo);
                return true;
            }
            return false;
        }

        public static bool Update(SigninContentInfo signinContentInfo)
        {
            return dal.Update(signinContentInfo);
        }

        public static bool UpdateSigninContent(SigninContentInfo signinContentInfo)
        {
            // Works as an upsert: if the data layer reports the update did not succeed, the same
            // record is added instead.
            if (dal.Update(signinContentInfo))
            {
                return true;
            }
            return Add(signinContentInfo);
        }

        public static bool UpdateContentSigninType(int generalId, SigninType signinType)
        {
            return dal.UpdateContentSigninType(generalId, signinType);
        }

        public static SigninContentInfo GetSigninContentByGeneralId(int generalId)
        {
            return dal.GetSigninContentByGeneralId(generalId);
        }
        public static bool Delete(int generalId)
        {
            return dal.Delete(generalId);
        }
    }
}
