/*
 * Rebuilds the target PE_Address table from source contacter records. Upgrade empties PE_Address,
 * then walks PE_Contacter rows in ContacterID order and hands each one to InsertContacterRecord
 * with a running AddressID, which that method returns advanced past the rows it inserted. For a
 * contacter linked to a user, the contacter's own zip, phone, mobile and name, plus each distinct
 * combination from that user's orders, become candidate addresses. Only candidates whose zip code
 * matches a PE_City row are written, and they take their country, province and city from that row.
 * Three connections are shared: ConnSource streams contacters, ConnSourceTemp serves the
 * per-contacter lookups, and ConnTarget receives the deletes and inserts.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Data;

namespace SiteFactory.UpgradeDatabase
{
	public class AddressTable:AbstractTable
	{
		public override string NewTableName
		{
			get { return "PE_Address"; }
		}
		protected override String CountCommandText
		{
			get { return "select count(*) from PE_Contacter"; }
		}

		protected override String SelectCommandText
		{
			get { return "select * from PE_Contacter order by ContacterID asc"; }
		}

		public override bool Upgrade()
		{
			LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***" + "升级联系人地址表....\r\n");
			// The delete runs on its own before the copy starts, so a rerun numbers AddressIDs
			// from 1 against an empty table instead of meeting rows left by an earlier run.
			ConnTarget.Open();
			DbCommand delCmd = ConnTarget.CreateCommand();
			delCmd.CommandText = "delete from PE_Address";
			delCmd.ExecuteNonQuery();
			ConnTarget.Close();

			ConnSource.Open();
			ConnTarget.Open();
			// ConnSourceTemp is a second source connection because rdrSource keeps ConnSource
			// occupied with an open reader for the whole loop; the user, order and city lookups
			// run on it instead.
			ConnSourceTemp.Open();

			DbCommand cmdSelectOrderInfo = ConnSourceTemp.CreateCommand();
			DbCommand cmdSource = ConnSource.CreateCommand();
			DbCommand cmdTarget = ConnTarget.CreateCommand();

			cmdSource.CommandText = SelectCommandText;
			// AddressID is assigned here rather than by the database, and it threads through every
			// contacter, so IDs stay consecutive across the whole table.
			int addressId = 1;
            using (NullableDataReader rdrSource = new NullableDataReader(cmdSource.ExecuteReader()))
			{
				while (rdrSource.Read())
				{
					addressId = this.InsertContacterRecord(cmdTarget,cmdSelectOrderInfo,rdrSource,addressId);
					// The event fires once per contacter, including contacters with no user or no
					// usable address, so progress counts contacters rather than addresses;
					// CancelUpgrade is checked only between contacters.
					OnRecordInserted(new EventArgs());
					if (CancelUpgrade)
						break;
				}
			}
			ConnSourceTemp.Close();
			ConnSource.Close();
			ConnTarget.Close();
			return true;
		}
		protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
		{
		}
		/// <summary>
		/// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. it's
		/// becomes it''s; null becomes an empty string.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
		/// <summary>
		/// Returns addressId unchanged when the contacter has no user; otherwise it returns
		/// addressId advanced by one for each row the target reports inserted.
		/// </summary>
		private int InsertContacterRecord(DbCommand cmdTarget,DbCommand cmdUser, NullableDataReader rdrSource,int addressId)
		{
			int contacterId = rdrSource.GetInt32("ContacterID");
            
            // With top 1, if several users share the contacter, whichever row the server returns
            // first supplies the name; a missing row and a NULL name both end in an empty string
            // and an early return.
            cmdUser.CommandText = "Select top 1 UserName from PE_User where ContacterID = " + contacterId.ToString();
            object objUserName = cmdUser.ExecuteScalar();
            string userName = objUserName == null ? "" : objUserName.ToString();

            if (String.IsNullOrEmpty(userName))
                return addressId;

            // In-memory list of candidate addresses, deduplicated on all four columns; the
            // contacter's own details go in first, so they always occupy row 0.
            DataTable tblDistinctAddress = new DataTable();
            tblDistinctAddress.Columns.Add("ZipCode");
            tblDistinctAddress.Columns.Add("Phone");
            tblDistinctAddress.Columns.Add("Mobile");
            tblDistinctAddress.Columns.Add("ContacterName");

            DataRow dr = tblDistinctAddress.NewRow();
            dr["ZipCode"] = rdrSource.GetString("ZipCode");
            dr["Phone"] = rdrSource.GetString("HomePhone");
            dr["Mobile"] = rdrSource.GetString("Mobile");
            dr["ContacterName"] = rdrSource.GetString("TrueName");
            tblDistinctAddress.Rows.Add(dr);

            // Orders are read oldest first, so newer distinct combinations land later in the
            // table; the last candidate is the one marked as default below.
            cmdUser.CommandText = "select ZipCode,Mobile,Phone,ContacterName from PE_OrderForm where UserName = '" + EscapeSql(userName) + "' order by OrderFormID asc";
            using (NullableDataReader rdrOrderInfo = new NullableDataReader(cmdUser.ExecuteReader()))
            {
                while (rdrOrderInfo.Read())
                {
                    // Only an exact string match on all four values counts as a duplicate, so a
                    // difference in case or spacing adds a new candidate.
                    if (!ExistsDataRow(tblDistinctAddress, rdrOrderInfo))
                    {
                        dr = tblDistinctAddress.NewRow();
                        dr["ZipCode"] = rdrOrderInfo.GetString("ZipCode");
                        dr["Phone"] = rdrOrderInfo.GetString("Phone");
                        dr["Mobile"] = rdrOrderInfo.GetString("Mobile");
                        dr["ContacterName"] = rdrOrderInfo.GetString("ContacterName");
                        tblDistinctAddress.Rows.Add(dr);
                    }
                }
            }

            // i is the 1-based position of row in drs and also advances for skipped rows, so i ==
            // length holds only on the final candidate. E.g. with three candidates, i runs 1, 2, 3
            // and only the third is written with IsDefault 1.
            DataRow[] drs = tblDistinctAddress.Select();
            int i = 1;
            int length = drs.Length;
            foreach(DataRow row in drs)
            {
                string zipCode = row["ZipCode"].ToString();
                // A row without a zip code cannot be matched to PE_City and is not written.
                if (String.IsNullOrEmpty(zipCode))
                {
                    i++;
                    continue;
                }

                string country = "";
                string province = "";
                string city = "";

                // The zip code is looked up as PE_City.PostCode; with no match the candidate is
                // dropped, so only addresses with a known region reach PE_Address.
                cmdUser.CommandText = "select top 1 * from PE_City where PostCode = '" + EscapeSql(zipCode) + "'";
                using (NullableDataReader rdrCity = new NullableDataReader(cmdUser.ExecuteReader()))
                {
                    if (rdrCity.Read())
                    {
                        country = rdrCity.GetString("Country");
                        province = rdrCity.GetString("Province");
                        city = rdrCity.GetString("City");
                    }
                    else
                    {
                        i++;
                        // Because continue sits inside the using block, rdrCity is still disposed
                        // before cmdUser's connection is reused for the next lookup.
                        continue;
                    }
                }

                StringBuilder strInsertAddressInfo = new StringBuilder();
                strInsertAddressInfo.Append("INSERT INTO [PE_Address]");
                strInsertAddressInfo.Append("([AddressID]");
                strInsertAddressInfo.Append(",[UserName]");
                strInsertAddressInfo.Append(",[ConsigneeName]");
                strInsertAddressInfo.Append(",[HomePhone]");
                strInsertAddressInfo.Append(",[Mobile]");
                strInsertAddressInfo.Append(",[Country]");
                strInsertAddressInfo.Append(",[Province]");
                strInsertAddressInfo.Append(",[City]");
                strInsertAddressInfo.Append(",[Address]");
                strInsertAddressInfo.Append(",[ZipCode]");
                strInsertAddressInfo.Append(",[IsDefault])");
                strInsertAddressInfo.Append("VALUES");
                strInsertAddressInfo.Append("(" + addressId);
                strInsertAddressInfo.Append(",'" + EscapeSql(userName) + "'");

                strInsertAddressInfo.Append(",'" + EscapeSql(row["ContacterName"].ToString()) + "'");
                strInsertAddressInfo.Append(", '" + EscapeSql(row["Phone"].ToString()) + "'");
                strInsertAddressInfo.Append(",'" + EscapeSql(row["Mobile"].ToString()) + "'");
                    
                strInsertAddressInfo.Append(",'"+EscapeSql(country)+"'");
                strInsertAddressInfo.Append(",'"+EscapeSql(province)+"'");
                strInsertAddressInfo.Append(",'"+EscapeSql(city)+"'");
                    
                // The Address column is written as an empty string.
                strInsertAddressInfo.Append(",''");
                strInsertAddressInfo.Append(",'"+EscapeSql(zipCode)+"'");
                    
                if (i == length)
                    strInsertAddressInfo.Append(",1)");
                else
                    strInsertAddressInfo.Append(",0)");

                cmdTarget.CommandText = strInsertAddressInfo.ToString();
                // addressId advances only when the target reports exactly one affected row; any
                // other count leaves the same ID for the next insert.
                if (cmdTarget.ExecuteNonQuery() == 1)
                    addressId++;
                i++;
            }
            return addressId;
		}
		/// <summary>
		/// Scans every row linearly and returns true at the first row whose four values all equal
		/// the reader's, compared as strings, so the cost grows with the number of distinct
		/// addresses per user.
		/// </summary>
		private bool ExistsDataRow(DataTable dataTable,NullableDataReader rdrOrderInfo)
		{
            bool blnExits = false;
            DataRow[] drs = dataTable.Select();
            foreach (DataRow dr in drs)
            {
                if (dr["ZipCode"].ToString() == rdrOrderInfo.GetString("ZipCode")
                    && dr["Phone"].ToString() == rdrOrderInfo.GetString("Phone")
                    && dr["Mobile"].ToString() == rdrOrderInfo.GetString("Mobile")
                    && dr["ContacterName"].ToString() == rdrOrderInfo.GetString("ContacterName"))
                {
                    blnExits = true;
                    break;
                }
            }
            return blnExits;
		}
	}
}
