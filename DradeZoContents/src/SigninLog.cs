/*
 * Keeps the per-item list of users who must sign in, with each call passed to one shared
 * data-access object from the factory. User lists arrive as comma-separated strings. Add creates a
 * not-yet-signed entry for each name, and Update brings the stored entries in line with a new list
 * by adding missing names and deleting dropped ones. ConvertToList splits those strings so the two
 * lists can be compared.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using DradeZo.IDal.Contents;
using DradeZo.Model.Contents;
using DradeZo.DalFactory;


namespace DradeZo.Contents
{
    public sealed class SigninLog
    {
        private static readonly ISigninLog dal = DataAccess.CreateSigninLog();

        private SigninLog()
        {
        }

        public static int GetNotSigninContentCountByUserName(string userName)
        {
            return dal.GetNotSigninContentCountByUserName(userName);
        }

        public static bool Add(SigninLogInfo signinLogInfo)
        {
            return dal.Add(signinLogInfo);
        }
        public static SigninLogInfo GetSigninLog(int generalId, string userName)
        {
            return dal.GetSigninLog(generalId, userName);
        }
        public static bool Add(int generalId, string userNameArr)
        {
            // Empty pieces are dropped, so "a,,b," yields a and b; spaces are not trimmed, and a
            // name given twice is added twice.
            string[] userNames = userNameArr.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string userName in userNames)
            {
                SigninLogInfo signinLog = new SigninLogInfo();
                signinLog.GeneralId = generalId;
                signinLog.UserName = userName;
                signinLog.IsSignin = false;
                signinLog.IP = "";
                // Each new entry starts unsigned with a blank IP, and its time is the moment the
                // entry is created.
                signinLog.SigninTime = DateTime.Now;
                dal.Add(signinLog);
            }
            // Returns true whatever each dal.Add call reports.
            return true;

        }
        public static bool Signin(int generalId, string userName, bool isSignin, string ip)
        {
            return dal.Signin(generalId, userName, isSignin, ip);
        }

        /// <summary>
        /// Makes the stored list match the given one: with "a,b" stored and "b,c" given, c is added
        /// and a is deleted, while b is left unchanged along with its sign-in state.
        /// </summary>
        public static bool Update(int generalId, string userNameArr)
        {
            List<string> givenUserNames = ConvertToList(userNameArr);
            List<string> storedUserNames = ConvertToList(GetSigninUsers(generalId));
            foreach (string userName in givenUserNames)
            {
                // List.Contains compares names exactly and case-sensitively, so "Bob" and "bob"
                // count as different users.
                if (!storedUserNames.Contains(userName))
                {
                    SigninLogInfo signinLog = new SigninLogInfo();
                    signinLog.GeneralId = generalId;
                    signinLog.UserName = userName;
                    signinLog.IsSignin = false;
                    signinLog.IP = "";
                    signinLog.SigninTime = System.DateTime.Now;
                    dal.Add(signinLog);
                }
            }
            // Loops over the list read before any adds, so entries added just above are never
            // deleted here.
            foreach (string userName in storedUserNames)
            {
                if (!givenUserNames.Contains(userName))
                {
                    Delete(generalId, userName);

                }
            }
            return true;
        }

        public static bool Delete(int generalId, string userName)
        {
            return dal.Delete(generalId, userName);
        }

        public static bool Delete(int generalId)
        {
            return dal.Delete(generalId);
        }

        public static string GetSigninUsers(int generalId)
        {
            return dal.GetSigninUsers(generalId);
        }

        public static IList<SigninLogInfo> GetList(int generalId)
        {
            return dal.GetList(generalId);
        }

        /// <summary>
        /// Splits a comma-separated string and drops empty pieces, so an empty string gives an
        /// empty list; a null string throws when Split is called.
        /// </summary>
        private static List<string> ConvertToList(string stringArr)
        {
            List<string> strings = new List<string>();
            string[] stringArray = stringArr.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var  s in stringArray)
            {
                strings.Add(s);
            }

            return strings;


        }


    }
}
