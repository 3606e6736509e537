/*
 * Describes one skin: an id, a name, a CSS string, a project name and two default flags, one
 * general and one per project. The accessors only store and return their fields. Nothing in this
 * class ties the two flags together or limits how many skins are marked default.
 */
using System;

namespace DradeZo.SiteFactory.Model.Templates
{
	public class SkinInfo:DradeZo.Model.Nullable
    {
		#region private memebers...................
		int _skinId;
		string _skinName;
		bool _isDefault;
		string _skinCss;
		bool _isDefaultInProject;
		string _projectName;			
		#endregion

		#region constructor...................
        public SkinInfo()
        {
        }

        public SkinInfo(bool value)
        {
        	   // Lets a caller mark the instance through the inherited IsNull; the parameterless
        	   // constructor leaves it untouched.
        	   IsNull = value;
        }		
		#endregion
		
        public int SkinId
        {
            get { return _skinId; }
            set { _skinId = value;}
        }
        public string SkinName
        {
            get { return _skinName; }
            set { _skinName = value;}
        }
        public bool IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value;}
        }
        public string SkinCss
        {
            get { return _skinCss; }
            set { _skinCss = value;}
        }
        public bool IsDefaultInProject
        {
        	get { return _isDefaultInProject; }
        	set { _isDefaultInProject = value; }
        }
        public string ProjectName
        {
        	get { return _projectName; }
        	set { _projectName = value; }
        }
    }
}
