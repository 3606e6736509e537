using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Enumerations.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The school management jobs as the Admin/Ssms pages run them: through the business classes of Bll.Ssms,
    /// the DataAccess factory and the SqlServerDal.Ssms classes into the stand-in's database, and the pages themselves
    /// on the site.
    /// </summary>
    [Collection(SqlServerCollection.Name)]
    public class SsmsTests : IClassFixture<SsmsTests.Site>
    {
        readonly SiteFixture m_Site;
        readonly CookieContainer m_Admin = new CookieContainer();

        /// <summary>
        /// With SsmsRights.aspx, which lists the signed-in administrator's school, grade and class rights as
        /// SsmsAdminCache builds them (Id, type and status of each row).
        /// </summary>
        public sealed class Site : SiteFixture
        {
            public Site() : base("SsmsRights.aspx", @"<%@ Page Language=""C#"" %>
<script runat=""server"">
    protected void Page_Load(object sender, EventArgs e)
    {
        foreach (System.Data.DataRow row in DradeZo.SiteFactory.Bll.Ssms.SsmsAdminCache.GetSsmsAdminOperateTable().Rows)
        {
            Response.Write(row[0] + "" "" + row[1] + "" "" + row[2] + "";"");
        }
    }
</script>")
            {
            }
        }

        public SsmsTests(Site site)
        {
            m_Site = site;
            m_Site.SignIn(m_Admin, "admin", "secret", "/");
        }

        /// <summary>
        /// The site's school data made afresh: school 1 一中 with grade 1 初一 (在读), its class 1 一班 (numbers P…), the
        /// student 张三 P01 and the teacher 王老师, the subjects 1 语文 and 2 数学, and the open examination 1 期中 of 语文.
        /// </summary>
        void NewSiteSchool()
        {
            foreach (string table in new[] { "School", "Grade", "StudentClass", "Student", "Teacher", "Subject", "TeacherClassSubject", "Examination", "ExaminationSubject", "Score", "TargetScore" })
            {
                m_Site.Execute("DELETE FROM PE_SS_" + table);
            }
            m_Site.Execute("INSERT INTO PE_SS_School (SchoolId, SchoolName, SchoolCode, OrderId, Disabled) VALUES (1, N'一中', 'S', 1, 1)");
            m_Site.Execute("INSERT INTO PE_SS_Grade (GradeId, SchoolId, GradeName, GradeCode, EnrollYear, OrderId, Status) VALUES (1, 1, N'初一', 'G', '2024-09-01', 1, 1)");
            m_Site.Execute("INSERT INTO PE_SS_StudentClass (ClassId, GradeId, ClassName, ClassCode, Classnumberprefix, OrderId) VALUES (1, 1, N'一班', 'C', 'P', 1)");
            m_Site.Execute("INSERT INTO PE_SS_Student (StudentId, SchoolId, GradeId, ClassId, StudentName, StudentNumber, Birthday, Enrollment) VALUES (1, 1, 1, 1, N'张三', 'P01', '2010-01-01', '2024-09-01')");
            m_Site.Execute("INSERT INTO PE_SS_Teacher (TeacherId, TeacherName, SchoolId) VALUES (1, N'王老师', 1)");
            m_Site.Execute("INSERT INTO PE_SS_Subject (SubjectId, SubjectName, Status) VALUES (1, N'语文', 1)");
            m_Site.Execute("INSERT INTO PE_SS_Subject (SubjectId, SubjectName, Status) VALUES (2, N'数学', 1)");
            m_Site.Execute("INSERT INTO PE_SS_Examination (ExaminationId, ExaminationName, Description, Locked) VALUES (1, N'期中', '', 1)");
            m_Site.Execute("INSERT INTO PE_SS_ExaminationSubject (ExaminationSubjectId, ExaminationId, SubjectId) VALUES (1, 1, 1)");
        }
        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private static SchoolInfo NewSchool()
        {
            var school = new SchoolInfo { SchoolName = Unique("学校"), SchoolCode = "S", Description = "", Disabled = true };
            Assert.True(School.Add(school));
            return school;
        }

        private static GradeInfo NewGrade(int schoolId, GradeStatus status, int year)
        {
            var grade = new GradeInfo { SchoolId = schoolId, GradeName = Unique("年级"), GradeCode = "G", EnrollYear = new DateTime(year, 9, 1), Status = (int)status };
            Assert.True(Grade.Add(grade));
            return grade;
        }

        private static StudentClassInfo NewClass(int gradeId)
        {
            var studentClass = new StudentClassInfo { GradeId = gradeId, ClassName = Unique("班"), ClassCode = "C", Classnumberprefix = "" };
            Assert.True(StudentClass.Add(studentClass));
            return studentClass;
        }

        private static StudentInfo NewStudent(StudentClassInfo studentClass, int schoolId)
        {
            var student = new StudentInfo { SchoolId = schoolId, GradeId = studentClass.GradeId, ClassId = studentClass.ClassId, StudentName = "张三", StudentNumber = Unique("N"), Birthday = new DateTime(2008, 1, 1), Enrollment = new DateTime(2020, 9, 1) };
            Assert.True(Student.Add(student));
            return student;
        }

        private static SubjectInfo NewSubject()
        {
            var subject = new SubjectInfo { SubjectName = Unique("科"), Status = (int)Status.Enabled };
            Assert.True(Subject.Add(subject));
            return subject;
        }

        [Fact]
        public void SchoolIsAddedRefusedTwiceEditedOrderedDisabledAndDeleted()
        {
            SchoolInfo school = NewSchool();
            Assert.True(School.CheckSchoolName(school.SchoolName));
            Assert.False(School.CheckSchoolName(Unique("学校")));
            Assert.Contains(school.SchoolId, School.GetSchoolList().Keys);

            school.SchoolName = Unique("改名");
            Assert.True(School.Update(school));
            Assert.Equal(school.SchoolName, School.GetSchoolById(school.SchoolId).SchoolName);
            Assert.True(School.SetOrderId(school.SchoolId, -1));
            Assert.Equal(school.SchoolId, School.GetList(0, 1, "all")[0].SchoolId);

            Assert.True(School.DisableSchool(school.SchoolId, false));
            Assert.DoesNotContain(school.SchoolId, School.GetSchoolList().Keys);
            Assert.DoesNotContain(school.SchoolId, School.GetList(0, 100, "True").Select(s => s.SchoolId));
            Assert.True(School.Delete(school.SchoolId));
            Assert.Equal("", School.GetSchoolNameById(school.SchoolId));
        }

        [Fact]
        public void AnAdministratorsRightOnAClassReachesTheClass_AndShowsItsGradeAndSchool()
        {
            NewSiteSchool();
            m_Site.Execute("INSERT INTO PE_SS_Purview (PurviewId, AdminName, SsmsId, IdType) VALUES (2, 'admin', 1, 3)");
            Assert.Equal("1 3 0;1 1 1;1 2 1;1 3 1;", m_Site.Send("/SsmsRights.aspx", m_Admin).Body.Trim());
        }

        [Fact]
        public void ASchoolNodeIsFoundByItsIdAndDeleted()
        {
            var node = new NodeOfSchoolInfo { NodeId = 1, NodeName = Unique("教务处"), Description = "", ParentId = 0, NodeCode = 1, OrderId = 1 };
            Assert.True(NodeOfSchool.Add(node));
            Assert.Equal(node.NodeName, NodeOfSchool.GetNodeOfSchoolById(node.NodeId).NodeName);
            Assert.True(NodeOfSchool.Delete(node.NodeId.ToString()));
            Assert.Null(NodeOfSchool.GetNodeOfSchoolById(node.NodeId));
        }

        [Fact]
        public void GradesOfEveryStatusAreListedOrderedEditedAndDeletedWithTheirClasses()
        {
            int schoolId = NewSchool().SchoolId;
            GradeInfo normal = NewGrade(schoolId, GradeStatus.Normal, 2020);
            GradeInfo graduated = NewGrade(schoolId, GradeStatus.OutSchool, 2017);
            StudentClassInfo studentClass = NewClass(graduated.GradeId);
            Assert.True(Grade.CheckGradeName(normal.GradeName, schoolId));
            Assert.Equal(1, Grade.GradeNum(1, schoolId)); // GradeUpgradeList counts the grades in school as status 1

            Assert.True(Grade.SetOrderId(normal.GradeId, 2));
            Assert.True(Grade.SetOrderId(graduated.GradeId, 1));
            Assert.Equal(new[] { graduated.GradeId, normal.GradeId }, Grade.GetList(0, 100, schoolId).Select(g => g.GradeId));

            normal.GradeName = Unique("高一");
            Assert.True(Grade.Update(normal));
            Assert.Equal(normal.GradeName, Grade.GetGradeNameByGradeId(normal.GradeId));
            Assert.True(Grade.Delete(graduated.GradeId));
            Assert.Equal(new[] { normal.GradeId }, Grade.GetList(0, 100, schoolId).Select(g => g.GradeId));
            Assert.Equal("", StudentClass.GetClassNameByClassId(studentClass.ClassId));
        }

        [Fact]
        public void GradeUpgradeFindsAGradeByItsEnrollYearLabel()
        {
            int schoolId = NewSchool().SchoolId;
            GradeInfo grade = NewGrade(schoolId, GradeStatus.Normal, 2019);
            Assert.Equal(grade.GradeId, Grade.GetIdByEnrollYear("2019", schoolId)); // GradeUpgradeList's label, as SQL Server reads it
        }

        [Fact]
        public void ClassesOfAGradeAreListedRefusedTwiceOrderedEditedAndDeleted()
        {
            int schoolId = NewSchool().SchoolId;
            int gradeId = NewGrade(schoolId, GradeStatus.OutSchool, 2016).GradeId;
            StudentClassInfo first = NewClass(gradeId);
            StudentClassInfo second = NewClass(gradeId);
            Assert.True(StudentClass.CheckClassName(first.ClassName, gradeId));

            Assert.True(StudentClass.SetOrderId(first.ClassId, 2));
            Assert.True(StudentClass.SetOrderId(second.ClassId, 1));
            Assert.Equal(new[] { second.ClassId, first.ClassId }, StudentClass.GetList(0, 100, gradeId).Select(c => c.ClassId));

            first.ClassName = Unique("一班");
            Assert.True(StudentClass.Update(first));
            Assert.Equal(first.ClassName, StudentClass.GetClassNameByClassId(first.ClassId));
            Assert.Equal(gradeId, StudentClass.GetGradeIdByClassId(first.ClassId));
            Assert.True(StudentClass.Delete(first.ClassId + "," + second.ClassId));
            Assert.False(StudentClass.IsClassByGradeId(gradeId));
        }

        [Fact]
        public void ClassesDeletedTogetherTakeTheTargetScoresOfTheirStudents()
        {
            int schoolId = NewSchool().SchoolId;
            StudentClassInfo studentClass = NewClass(NewGrade(schoolId, GradeStatus.Normal, 2025).GradeId);
            StudentInfo student = NewStudent(studentClass, schoolId);
            int subjectId = NewSubject().SubjectId;
            Assert.True(TargeScore.Add(new TargeScoreInfo { StudentId = student.StudentId, SubjectId = subjectId, TargeScore = 85 }));

            Assert.True(StudentClass.Delete(studentClass.ClassId.ToString()));
            Assert.False(TargeScore.FindTargeScore(subjectId, student.StudentId));
        }

        [Fact]
        public void StudentsAreFoundByClassAndByNumberEditedAndDeleted()
        {
            int schoolId = NewSchool().SchoolId;
            StudentClassInfo studentClass = NewClass(NewGrade(schoolId, GradeStatus.Normal, 2021).GradeId);
            StudentInfo student = NewStudent(studentClass, schoolId);
            Assert.True(Student.CheckStudentNumber(student.StudentNumber));

            student.StudentName = "李四";
            Assert.True(Student.Update(student));
            Assert.Equal(student.StudentNumber + " | 李四", Student.GetStudentListByClassId(studentClass.ClassId)[student.StudentId]);
            string part = student.StudentNumber.Substring(2, 5);
            Assert.Equal(Student.GetStudentIdByKeyword(part, schoolId).Cast<int>(), Student.GetStudentListByKeyword(part, schoolId).Keys);
            Assert.Equal(student.StudentId, Student.GetStudentIdByStudentNumber(student.StudentNumber));

            Assert.True(Student.Delete(student.StudentId.ToString()));
            Assert.Empty(Student.GetStudentListByClassId(studentClass.ClassId));
        }

        [Fact]
        public void AStudentWithAOneCharacterNumberIsSaved_AndTheNextNumberFollowsIt()
        {
            NewSiteSchool();
            SiteFixture.Reply saved = m_Site.PostForm("/Admin/Ssms/Student.aspx?Action=Add&ClassId=1", m_Admin,
                "TxtStudentNumber", "5", "TxtStudentName", "李四", "DpkBirthday", "2010-02-01", "BtnSubmit", "添加");
            Assert.Contains("num=6", saved.Location);
            Assert.Contains("value=\"P06\"", m_Site.Send("/Admin/Ssms/Student.aspx?Action=Add&ClassId=1", m_Admin).Body);
        }

        [Fact]
        public void TeachersAreListedGivenClassesEditedAndDeletedWithTheirAssignments()
        {
            int schoolId = NewSchool().SchoolId;
            StudentClassInfo studentClass = NewClass(NewGrade(schoolId, GradeStatus.Normal, 2022).GradeId);
            int subjectId = NewSubject().SubjectId;
            var teacher = new TeacherInfo { TeacherName = Unique("王"), SchoolId = schoolId, AdminName = "admin" };
            Assert.True(Teacher.Add(teacher));
            Assert.True(Teacher.IsTeacherBySchoolId(schoolId));
            Assert.Equal(new[] { teacher.TeacherId }, Teacher.GetList(0, 100, schoolId, teacher.TeacherName.Substring(1)).Select(t => t.TeacherId));

            var assignment = new TeacherClassSubjectInfo { ClassId = studentClass.ClassId, TeacherId = teacher.TeacherId, SubjectId = subjectId };
            Assert.True(TeacherClassSubject.Add(assignment));
            Assert.True(TeacherClassSubject.IsClass(studentClass.ClassId, subjectId));
            Assert.Equal(assignment.TeacherClassSubjectId, TeacherClassSubject.GetTeacherClassSubjectIdBy(studentClass.ClassId, subjectId));
            Assert.Single(TeacherClassSubject.GetList(0, 100, teacher.TeacherId));

            teacher.TeacherName = Unique("赵");
            Assert.True(Teacher.Update(teacher));
            Assert.Equal(teacher.TeacherName, Teacher.GetTeacherNameByTeacherId(teacher.TeacherId));
            Assert.True(Teacher.Delete(teacher.TeacherId.ToString()));
            Assert.False(Teacher.IsTeacherBySchoolId(schoolId));
            Assert.False(TeacherClassSubject.IsClass(studentClass.ClassId, subjectId));
        }

        [Fact]
        public void TheTeachersOfAClassAreSaved_WithoutARecordForASubjectLeftAtThePrompt()
        {
            NewSiteSchool();
            const string Page = "/Admin/Ssms/TeacherClassSubject.aspx?SchoolId=1&GradeId=1";
            Assert.Contains("保存成功", m_Site.PostForm(Page, m_Admin, "RptClass$ctl00$RptTCSubject$ctl01$dropTeacherName", "1", "BtnSaveteacherclass", "保存任课").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_SS_TeacherClassSubject WHERE ClassId = @Value", "1"));
            Assert.Contains("<option selected=\"selected\" value=\"1\">王老师</option>", m_Site.Send(Page, m_Admin).Body);
        }

        [Fact]
        public void SubjectsAreRefusedTwiceStoppedEditedAndDeleted()
        {
            SubjectInfo subject = NewSubject();
            Assert.True(Subject.ExistssubjectName(subject.SubjectName));
            Assert.Contains(subject.SubjectId, Subject.GetSubjectId().Cast<int>());

            Assert.True(Subject.LockedSubject(subject.SubjectId, (int)Status.Disabled));
            Assert.DoesNotContain(subject.SubjectId, Subject.GetSubjectId().Cast<int>());
            Assert.DoesNotContain(subject.SubjectId, Subject.GetList(0, 1000, (int)Status.Enabled).Select(s => s.SubjectId));

            subject.SubjectName = Unique("数学");
            Assert.True(Subject.Update(subject));
            Assert.Equal(subject.SubjectId, Subject.GetSubjectIdBySubjectsName(subject.SubjectName));
            Assert.True(Subject.Delete(subject.SubjectId.ToString()));
            Assert.Equal("", Subject.GetSubjectsNameBysubjectId(subject.SubjectId));
        }

        [Fact]
        public void ASubjectIsSavedUnderItsOwnName_ButNotUnderAnothers()
        {
            NewSiteSchool();
            const string Page = "/Admin/Ssms/Subjects.aspx?Action=Modify&ID=1";
            Assert.Contains("保存数据成功", m_Site.PostForm(Page, m_Admin, "TxtSubject", "语文", "RadlStatus", "0", "BtnSubmit", "保存修改").Body);
            Assert.Equal(0, m_Site.Scalar("SELECT Status FROM PE_SS_Subject WHERE SubjectId = @Value", "1"));
            Assert.Contains("相同名称已经存在", m_Site.PostForm(Page, m_Admin, "TxtSubject", "数学", "BtnSubmit", "保存修改").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT COUNT(*) FROM PE_SS_Subject WHERE SubjectName = @Value", "数学"));
        }

        [Fact]
        public void ExaminationsTakeSubjectsAreLockedEditedAndDeleted()
        {
            int subjectId = NewSubject().SubjectId;
            var examination = new ExaminationInfo { ExaminationIdName = Unique("期中"), Description = "" };
            Assert.True(Examination.Add(examination));
            Assert.True(Examination.ExistsExaminationName(examination.ExaminationIdName));
            Assert.DoesNotContain(examination.ExaminationId, Examination.GetTestList().Keys);

            Assert.True(ExaminationSubject.Add(new ExaminationSubjectInfo { ExaminationId = examination.ExaminationId, SubjectId = subjectId, FullScore = 100 }));
            Assert.Equal(new[] { subjectId }, ExaminationSubject.GetSubjectIdByTestId(examination.ExaminationId).Cast<int>());
            Assert.True(Examination.LockedTest(examination.ExaminationId, true));
            Assert.True(Examination.GetTestById(examination.ExaminationId).Locked);
            Assert.Equal(examination.ExaminationIdName, Examination.GetTestList()[examination.ExaminationId]);

            examination.ExaminationIdName = Unique("期末");
            Assert.True(Examination.Update(examination));
            Assert.Equal(examination.ExaminationIdName, Examination.GetTestNameByTestId(examination.ExaminationId));
            Assert.True(ExaminationSubject.Delete(examination.ExaminationId));
            Assert.Empty(ExaminationSubject.GetSubjectIdByTestId(examination.ExaminationId));
            Assert.True(Examination.Delete(examination.ExaminationId));
            Assert.Equal("", Examination.GetTestNameByTestId(examination.ExaminationId));
        }

        [Fact]
        public void AnExaminationRenamedToAnothersName_IsRefusedAndKeepsItsSubjects()
        {
            NewSiteSchool();
            m_Site.Execute("INSERT INTO PE_SS_Examination (ExaminationId, ExaminationName, Description, Locked) VALUES (2, N'期末', '', 1)");
            Assert.Contains("相同考试名称已经存在", m_Site.PostForm("/Admin/Ssms/Examination.aspx?Action=Modify&ID=1", m_Admin,
                "TxtTestName", "期末", "chkbox", "数学", "AddTest", "保存修改").Body);
            Assert.Equal(1, m_Site.Scalar("SELECT SubjectId FROM PE_SS_ExaminationSubject WHERE ExaminationId = @Value", "1"));
        }

        [Fact]
        public void ScoresAndTargetScoresAreTabledByClassAndByNumberEditedAndDeleted()
        {
            int schoolId = NewSchool().SchoolId;
            StudentClassInfo studentClass = NewClass(NewGrade(schoolId, GradeStatus.Normal, 2023).GradeId);
            StudentInfo student = NewStudent(studentClass, schoolId);
            SubjectInfo subject = NewSubject();
            var examination = new ExaminationInfo { ExaminationIdName = Unique("月考"), Description = "" };
            Assert.True(Examination.Add(examination));
            int testId = examination.ExaminationId;

            var score = new ScoreInfo { SchoolId = schoolId, GradeId = studentClass.GradeId, ClassId = studentClass.ClassId, StudentId = student.StudentId, TestId = testId, SubjectId = subject.SubjectId, Score = 88 };
            Assert.True(Score.Add(score));
            Assert.Equal(score.ScoreId, Score.GetScoreIddBy(testId, student.StudentId, subject.SubjectId));
            score.Score = 90;
            Assert.True(Score.Update(score));
            DataView byClass = (DataView)Score.CreateDataSource(testId, "none", studentClass.ClassId, subject.SubjectId.ToString(), subject.SubjectName);
            DataView byNumber = (DataView)Score.CreateDataSource(testId, student.StudentNumber, schoolId, subject.SubjectId.ToString(), subject.SubjectName);
            Assert.Equal("90", byClass[0][subject.SubjectName]);
            Assert.Equal("90", byNumber[0][subject.SubjectName]);

            var target = new TargeScoreInfo { StudentId = student.StudentId, SubjectId = subject.SubjectId, TargeScore = 95 };
            Assert.True(TargeScore.Add(target));
            Assert.True(TargeScore.FindTargeScore(subject.SubjectId, student.StudentId));
            target.TargeScore = 96;
            Assert.True(TargeScore.Update(target));
            Assert.Equal(96f, TargeScore.GetTargetScore(subject.SubjectId, student.StudentId));
            DataView targets = (DataView)TargeScore.CreateDataSource("none", studentClass.ClassId, subject.SubjectId.ToString(), subject.SubjectName);
            Assert.Equal("96", targets[0][subject.SubjectName]);

            Assert.True(Score.Delete(score.ScoreId.ToString()));
            Assert.False(Score.FindScore(testId, subject.SubjectId, student.StudentId));
            Assert.True(TargeScore.Delete(TargeScore.GetTargetScoreIddBy(student.StudentId, subject.SubjectId).ToString()));
            Assert.False(TargeScore.FindTargeScore(subject.SubjectId, student.StudentId));
        }

        [Fact]
        public void AScoreSavedAgainKeepsItsTarget()
        {
            int schoolId = NewSchool().SchoolId;
            StudentClassInfo studentClass = NewClass(NewGrade(schoolId, GradeStatus.Normal, 2024).GradeId);
            StudentInfo student = NewStudent(studentClass, schoolId);
            int subjectId = NewSubject().SubjectId;
            Assert.True(TargeScore.Add(new TargeScoreInfo { StudentId = student.StudentId, SubjectId = subjectId, TargeScore = 85 }));
            var score = new ScoreInfo { StudentId = student.StudentId, SubjectId = subjectId, TestId = 1, Score = 80 };
            Assert.True(Score.Add(score));

            // Score.aspx and ScoreManager.aspx save an existing score with a new ScoreInfo that carries no target.
            Assert.True(Score.Update(new ScoreInfo { ScoreId = score.ScoreId, StudentId = student.StudentId, SubjectId = subjectId, TestId = 1, Score = 90 }));
            ScoreInfo saved = Score.GetScoreById(score.ScoreId);
            Assert.Equal(90f, saved.Score);
            Assert.Equal(85, saved.TargetScore);
        }

        [Fact]
        public void AWholeWeekTimetableHoldsTheLessonsOfItsTermOnly()
        {
            var term = new TermInfo { TermName = Unique("学期"), BeginDate = new DateTime(2024, 9, 1), EndDate = new DateTime(2025, 1, 31), Remark = "" };
            var otherTerm = new TermInfo { TermName = Unique("学期"), BeginDate = new DateTime(2025, 2, 1), EndDate = new DateTime(2025, 7, 31), Remark = "" };
            Assert.True(Term.Add(term));
            Assert.True(Term.Add(otherTerm));
            var lesson = new ScheduleInfo { ClassId = 1, Weekday = "星期一", PartID = 1, SubjectID = 1, TeacherID = 1, TermId = term.TermID, Remark = "" };
            Assert.True(Schedule.Add(lesson));
            Assert.True(Schedule.Add(new ScheduleInfo { ClassId = 1, Weekday = "星期一", PartID = 1, SubjectID = 1, TeacherID = 1, TermId = otherTerm.TermID, Remark = "" }));

            Assert.Equal(new[] { lesson.ScheduleId }, Schedule.GetScheduleList(term.TermID, "全部星期", 0, 0).Select(s => s.ScheduleId));
        }

        [Fact]
        public void ScoreEntryGoesOnWithNoSubjectTicked_OneByOneAndAsATable()
        {
            NewSiteSchool();
            foreach (string mode in new[] { "1", "2" })
            {
                SiteFixture.Reply next = m_Site.PostForm("/Admin/Ssms/Score.aspx", m_Admin, "WzdScore$RadlInsertType", mode,
                    "WzdScore$StartNavigationTemplateContainerID$StartNextButton", "下一步");
                Assert.Equal(HttpStatusCode.OK, next.Status);
                Assert.Contains("一中初一一班全体同学", next.Body);
            }
        }

        [Fact]
        public void TargetScoresAreSaved_AfterAFirstSearchFoundNoStudents()
        {
            NewSiteSchool();
            m_Site.Execute("INSERT INTO PE_SS_StudentClass (ClassId, GradeId, ClassName, ClassCode, Classnumberprefix, OrderId) VALUES (2, 1, N'二班', 'C', 'Q', 2)");
            const string Page = "/Admin/Ssms/TargetScore.aspx";
            const string Next = "WzdScore$StartNavigationTemplateContainerID$StartNextButton";
            SiteFixture.Reply none = m_Site.PostForm(Page, m_Admin, "WzdScore$dropClass", "2", "chkbox", "语文", Next, "下一步");
            Assert.Contains("目前没有符合条件的学生", none.Body);
            SiteFixture.Reply back = m_Site.PostForm(none, Page, m_Admin, "WzdScore$FinishNavigationTemplateContainerID$FinishPreviousButton", "上一步");
            SiteFixture.Reply found = m_Site.PostForm(back, Page, m_Admin, "WzdScore$dropClass", "1", "chkbox", "语文", Next, "下一步");
            string box = Regex.Match(found.Body, "name=\"([^\"]*txtname)\"").Groups[1].Value;
            m_Site.PostForm(found, Page, m_Admin, box, "95", "WzdScore$btnonesavescore", "保存目标分数");
            Assert.Equal(95, m_Site.Scalar("SELECT TargetScore FROM PE_SS_TargetScore WHERE StudentId = @Value", "1"));
        }

        [Fact]
        public void AScoreEnteredByStudentNumberIsKeptUnderTheStudentsClass_AndPrintedThere()
        {
            NewSiteSchool();
            m_Site.Execute("INSERT INTO PE_SS_StudentClass (ClassId, GradeId, ClassName, ClassCode, Classnumberprefix, OrderId) VALUES (2, 1, N'二班', 'C', 'Q', 2)");
            m_Site.Execute("INSERT INTO PE_SS_Student (StudentId, SchoolId, GradeId, ClassId, StudentName, StudentNumber, Birthday, Enrollment) VALUES (2, 1, 1, 2, N'李四', 'Q01', '2010-01-01', '2024-09-01')");
            const string Page = "/Admin/Ssms/Score.aspx";
            const string Next = "WzdScore$StartNavigationTemplateContainerID$StartNextButton";
            SiteFixture.Reply byNumber = m_Site.PostForm(Page, m_Admin, "WzdScore$RadlStatus", "2", "__EVENTTARGET", "WzdScore$RadlStatus$1");
            SiteFixture.Reply found = m_Site.PostForm(byNumber, Page, m_Admin, "WzdScore$txtStuNum", "Q", "chkbox", "语文", Next, "下一步");
            string box = Regex.Match(found.Body, "name=\"([^\"]*SubjectValue)\"").Groups[1].Value;
            m_Site.PostForm(found, Page, m_Admin, box, "88", "WzdScore$btnonesavescore", "保存成绩");
            Assert.Equal(2, m_Site.Scalar("SELECT ClassId FROM PE_SS_Score WHERE StudentId = @Value", "2"));

            // 李四 has one score row, the print of his class shows it.
            string printed = m_Site.PostForm("/Admin/Ssms/PrintScore.aspx", m_Admin, "WzdScore$dropClass", "2", "chkbox", "1", Next, "下一步").Body;
            Assert.Matches("<td>李四</td><td>88</td>", printed);

            const string Manager = "/Admin/Ssms/ScoreManager.aspx";
            SiteFixture.Reply listed = m_Site.PostForm(m_Site.PostForm(Manager, m_Admin, "WzdScore$RadlStatus", "2", "__EVENTTARGET", "WzdScore$RadlStatus$1"),
                Manager, m_Admin, "WzdScore$txtStuNum", "Q", "chkbox", "1", Next, "下一步");
            SiteFixture.Reply editing = m_Site.PostForm(listed, Manager, m_Admin, "__EVENTTARGET", "WzdScore$GridView1$ctl02$LbtnEdit");
            m_Site.PostForm(editing, Manager, m_Admin, "WzdScore$GridView1$ctl02$ctl01", "90", "__EVENTTARGET", "WzdScore$GridView1$ctl02$LbtnUpdate");
            Assert.Equal(2, m_Site.Scalar("SELECT ClassId FROM PE_SS_Score WHERE Score = 90 AND StudentId = @Value", "2"));
        }

        [Fact]
        public void ScoreImportAndScoreManagerOpen_WhenTheFirstSchoolHasNoCurrentGradeButAnotherGradeHasClasses()
        {
            NewSiteSchool();
            m_Site.Execute("UPDATE PE_SS_Grade SET Status = 2 WHERE GradeId = 1");
            m_Site.Execute("INSERT INTO PE_SS_School (SchoolId, SchoolName, SchoolCode, OrderId, Disabled) VALUES (2, N'二中', 'S', 2, 0)");
            m_Site.Execute("INSERT INTO PE_SS_Grade (GradeId, SchoolId, GradeName, GradeCode, EnrollYear, OrderId, Status) VALUES (2, 2, N'初二', 'G', '2023-09-01', 1, 1)");
            m_Site.Execute("INSERT INTO PE_SS_StudentClass (ClassId, GradeId, ClassName, ClassCode, Classnumberprefix, OrderId) VALUES (2, 2, N'二班', 'C', 'Q', 1)");
            SiteFixture.Reply page = m_Site.Send("/Admin/Ssms/ScoreImport.aspx", m_Admin);
            Assert.Equal(HttpStatusCode.OK, page.Status);
            Assert.Contains("没有年级可以选择", page.Body);
            Assert.Contains("没有班级可以选择", page.Body);
            Assert.Contains("没有年级可以选择", m_Site.Send("/Admin/Ssms/ScoreManager.aspx", m_Admin).Body);
        }
    }
}
