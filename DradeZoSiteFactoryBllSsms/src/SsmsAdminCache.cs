/*
 * Builds, per administrator, a table of the schools, grades and classes they may act on, and
 * answers menu-permission queries from it. GetSsmsAdminOperateTable reads the admin's rights
 * through Purview and expands each right into rows via Grade and StudentClass lookups. It stores
 * the table in SiteCache under a key made from the admin name, and later calls return the cached
 * table. Each row holds an Id and its type (1 school, 2 grade, 3 class). Its Status is 0 for items
 * inside a granted subtree, or 1 for the surrounding school and its other grades and classes.
 * ShowRigetMenuStatus scans that table to rank the current admin's access to one item.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Ssms;

namespace DradeZo.SiteFactory.Bll.Ssms
{
    /// <summary>
    /// 班级系统-当前管理员操作缓存
    /// </summary>
    public sealed class SsmsAdminCache
    {
        private SsmsAdminCache() { }

        /// <summary>
        /// This uses its own data access instance for the Id of each right; the permission
        /// dictionary is read through Purview.
        /// </summary>
        private static readonly IPurview dal = DataAccess.CreatePurview();

        /// <summary>
        /// 返回当前管理员的操作树结构
        /// </summary>
        public static DataTable GetSsmsAdminOperateTable()
        {
            
            // Requires a current admin in PEContext; the cache key appends its name, so admin
            // "admin" uses "SsmsAdminOperateTableadmin".
            string adminName =PEContext.Current.Admin.AdminName;
            string tableName = "SsmsAdminOperateTable" + adminName;

            // A cached table is returned as is, so rights granted or revoked later only show up
            // once this entry has left the cache.
            DataTable theDataTable = SiteCache.Get(tableName) as DataTable;
            if (theDataTable == null)
            {
                Dictionary<int, int> dicPurview = Purview.GetDicPurviewBy(adminName);
                // With no rights the table stays null, nothing is cached, and the dictionary is
                // read again on the next call.
                if (dicPurview.Count > 0)
                {

                    theDataTable = new DataTable();
                    theDataTable.Columns.Add("SsmsId", typeof(System.Int32));
                    theDataTable.Columns.Add("IdType", typeof(System.Int32));
                    theDataTable.Columns.Add("Status", typeof(System.Int32));

                    //循环对应的集合 获取相应的学校 年级 班级 放入集合
                    foreach (KeyValuePair<int, int> purview in dicPurview)
                    {
                        // The dictionary holds each right's PurviewId and type; its school, grade or class Id is read by both.
                        KeyValuePair<int, int> kv = new KeyValuePair<int, int>(dal.GetSsmsIdBy(purview.Key, purview.Value), purview.Value);
                        // Types other than 1, 2 or 3 match no case and add no row.
                        switch (kv.Value)
                        {
                            case 1: //如果是学校
                                DataRow dr = theDataTable.NewRow();
                                dr[0] = kv.Key;//把学校Id写入集合 
                                dr[1] = 1;//学校的类型
                                dr[2] = 0; //管理权限
                                theDataTable.Rows.Add(dr);
                                // A school grant covers the school, every grade returned for the
                                // status filter "毕业或在读", and every class of those grades, all with
                                // Status 0.
                                Dictionary<int, string> dic = Grade.GetGradeListBySchoolId(kv.Key, "毕业或在读");//根据学校Id返回对应的年级
                                
                                if (dic.Count > 0)
                                {
                                    foreach(KeyValuePair<int,string> kvp in dic){
                                          
                                            DataRow drGrade =theDataTable.NewRow();
                                            drGrade[0]=kvp.Key; //把年级Id写入集合
                                            drGrade[1]=2;//年级的类型
                                            drGrade[2]=0; //管理权限
                                            theDataTable.Rows.Add(drGrade);   
                                            // Classes are fetched per grade, so a school with many
                                            // grades costs one lookup per grade.
                                            IList<int> ilt= StudentClass.GetClassIdByGradeId(kvp.Key);//根据年级Id返回对应的班级

                                            
                                            if(ilt.Count>0){
                                                foreach(int cint in ilt){

                                                        DataRow drClass=theDataTable.NewRow();
                                                        drClass[0]=cint;//把班级Id写入集合
                                                        drClass[1]=3;//班级的类型
                                                        drClass[2]=0; //管理权限
                                                        theDataTable.Rows.Add(drClass);
                                                }
                                            }
                                    }
                                }
                                break;
                            case 2:  //如果是年级
                                // For a grade grant, the grade and its classes get Status 0; the
                                // parent school and all of its grades and classes then get Status
                                // 1.
                                DataRow grDr = theDataTable.NewRow();
                                grDr[0] = kv.Key;//把年级Id写入集合 
                                grDr[1] = 2;//年级的类型
                                grDr[2] = 0; //管理权限
                                theDataTable.Rows.Add(grDr);
                                IList<int> ilt1 = StudentClass.GetClassIdByGradeId(kv.Key);//根据年级Id返回对应的班级

                                if (ilt1.Count > 0)
                                {
                                    foreach (int cint in ilt1)
                                    {
                                        DataRow drClass = theDataTable.NewRow();
                                        drClass[0] = cint;//把班级Id写入集合
                                        drClass[1] = 3;//班级的类型
                                        drClass[2] = 0; //管理权限
                                        theDataTable.Rows.Add(drClass);
                                    }
                                }

                                int schoolId = Grade.GetSchoolIdByGradeId(kv.Key);//根据年级返回对应学校
                                DataRow smDr= theDataTable.NewRow();
                                smDr[0]=schoolId;//把学校Id写入集合
                                smDr[1]=1;//学校的类型
                                smDr[2]=1; //管理权限
                                theDataTable.Rows.Add(smDr);
                                // This list includes the granted grade itself, so that grade and
                                // its classes appear once with Status 0 and again with Status 1.
                                Dictionary<int, string> grDic = Grade.GetGradeListBySchoolId(schoolId, "毕业或在读");//根据学校Id返回对应的年级
                                if (grDic.Count > 0)
                                {
                                    foreach (KeyValuePair<int, string> kvp in grDic)
                                    {
                                        DataRow drGrade = theDataTable.NewRow();
                                        drGrade[0] = kvp.Key; //把年级Id写入集合
                                        drGrade[1] = 2;//年级的类型
                                        drGrade[2] = 1; //管理权限
                                        theDataTable.Rows.Add(drGrade);
                                        IList<int> ilt2 = StudentClass.GetClassIdByGradeId(kvp.Key);//根据年级Id返回对应的班级


                                        if (ilt2.Count > 0)
                                        {
                                            foreach (int cint in ilt2)
                                            {

                                                DataRow drClass = theDataTable.NewRow();
                                                drClass[0] = cint;//把班级Id写入集合
                                                drClass[1] = 3;//班级的类型
                                                drClass[2] = 1; //管理权限
                                                theDataTable.Rows.Add(drClass);
                                            }
                                        }
                                    }
                                }
                                break;
                            case 3:  //如果是班级
                                DataRow clsDr = theDataTable.NewRow();
                                clsDr[0] = kv.Key;//把班级Id写入集合 
                                clsDr[1] = 3;//班级的类型
                                clsDr[2] = 0; //管理权限
                                theDataTable.Rows.Add(clsDr);
                                // For a class grant, the class gets Status 0, while its grade, its
                                // school and every class of that grade get Status 1, so the
                                // granted class appears twice; the school's other grades are not
                                // added.
                                int gradeId = StudentClass.GetGradeIdByClassId(kv.Key);//根据班级Id返回对应的年级
                                int classSchoolId = Grade.GetSchoolIdByGradeId(gradeId);//根据年级返回对应学校Id
                                DataRow clcsmDr = theDataTable.NewRow();
                                clcsmDr[0] = classSchoolId;//把学校Id写入集合
                                clcsmDr[1] = 1;//学校的类型
                                clcsmDr[2] = 1; //管理权限
                                theDataTable.Rows.Add(clcsmDr);
                                DataRow clsgrDr = theDataTable.NewRow();
                                clsgrDr[0] = gradeId;//把年级Id写入集合 
                                clsgrDr[1] = 2;//年级的类型
                                clsgrDr[2] = 1; //管理权限
                                theDataTable.Rows.Add(clsgrDr);
                                IList<int> glt2 = StudentClass.GetClassIdByGradeId(gradeId);//根据年级Id返回对应的班级

                                if (glt2.Count > 0)
                                {
                                    foreach (int gint in glt2)
                                    {
                                        DataRow drClass = theDataTable.NewRow();
                                        drClass[0] = gint;//把班级Id写入集合
                                        drClass[1] = 3;//班级的类型
                                        drClass[2] = 1; //管理权限
                                        theDataTable.Rows.Add(drClass);
                                    }
                                }
                                break;
                        }
                    }

                    // Only a non-empty table is cached; 17280 is passed through as SiteCache's
                    // duration argument.
                    SiteCache.Insert(tableName, theDataTable, 17280);
                }
                // Clears the dictionary Purview returned once the rows are built.
                dicPurview.Clear();
            }
            // Null when the admin holds no rights.
            return theDataTable;
        }

        /// <summary>
        ///根据Id判断当前对象管理员权限
        /// </summary>
        /// <param name="ssmsId">Id</param>
        /// <param name="idType">类型</param>
        public static int ShowRigetMenuStatus(int ssmsId, int idType)
        {
            bool isUpuser = false;
            bool sAdmin = false;
            // 3 is the lowest level and remains the answer when no row matches and the admin is
            // not a super admin.
            int status= 3;
            // Builds or reuses the cached table for the current admin, so this needs the same
            // PEContext admin as GetSsmsAdminOperateTable.
            DataTable dt = SsmsAdminCache.GetSsmsAdminOperateTable();
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)//判断管理员和是否上级权限
                {
                    // A match needs the same Id and type; one Status 0 row sets isUpuser even if
                    // Status 1 rows for the same item also exist.
                    if (DataConverter.CLng(dr[0]) == ssmsId && DataConverter.CLng(dr[1]) == idType && DataConverter.CLng(dr[2]) == 0)
                    {
                        isUpuser = true;
                    }
                    else if (DataConverter.CLng(dr[0]) == ssmsId && DataConverter.CLng(dr[1]) == idType && DataConverter.CLng(dr[2]) == 1)
                    {
                        sAdmin = true;
                    }
                }
            }

            // The levels are: 1 for an item inside a granted subtree or for any super admin, 2 for
            // an item that only surrounds a grant, and 3 otherwise. For example, with a grade
            // grant, a sibling grade of the same school returns 2.
            if (isUpuser || PEContext.Current.Admin.IsSuperAdmin)//判断管理员和是否上级权限
            {
                status = 1;
            }
            else if (sAdmin)
            {
                status = 2;
            }
            else
            {
                status = 3;
            }
            return status;
        }
    }
}
