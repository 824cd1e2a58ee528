/*
 * Finds three contact-linked custom tables (sales data, sales items and recurring sales) by table
 * name and builds sub-entity managers for them. The lookup and delete methods read those managers,
 * so InitializeTables must run first. The invoice-ID lookup also sets ExistFlag to show whether a
 * stored transaction is missing, older than a given day, or current.
 */
using System;
using System.Collections.Generic;

using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using QBImportTable.Classes;

namespace DorleTro.API.Manager
{
    public sealed partial class ActHelper
    {
        /// <summary>
        /// Descriptors are matched by exact table name, and a name with no match keeps the field's
        /// previous value. Any exception, including one from building the managers, is only logged,
        /// so the managers can remain unset.
        /// </summary>
        private void InitializeTables()
        {
            try
            {
                CustomEntityDescriptor custEntityDescriptor;
                var custEntityDescriptrors = ActFwk.CustomEntities.GetCustomEntityDescriptors(RecordType.Contact);

                for (int i = 0; i < custEntityDescriptrors.Length; i++)
                {
                    custEntityDescriptor = custEntityDescriptrors[i];

                    if (custEntityDescriptor.TableName == ActHelper.QBSALESDATA_TABLE_NAME)
                    {
                        QSalesDataDescriptor = custEntityDescriptor;
                    }
                    if (custEntityDescriptor.TableName == ActHelper.QBSALESITEMS_TABLE_NAME)
                    {
                        QSalesItemsDescriptor = custEntityDescriptor;
                    }
                    if (custEntityDescriptor.TableName == ActHelper.QBSALESRECUR_TABLE_NAME)
                    {
                        QSalesRecurDescriptor = custEntityDescriptor;
                    }
                }

                QSalesDataTable = ActFwk.CustomEntities.GetSubEntityManager<CustomSubEntity>(QSalesDataDescriptor);
                QSalesItemsTable = ActFwk.CustomEntities.GetSubEntityManager<CustomSubEntity>(QSalesItemsDescriptor);
                QSalesRecurTable = ActFwk.CustomEntities.GetSubEntityManager<CustomSubEntity>(QSalesRecurDescriptor);
            }
            catch(Exception ex)
            {
                logger.LogError("ActHelper.GetTables() " + ex.Message, ApiLogLevel.ERROR);
            }
        }

        public CustomSubEntity GetTransactionById(DateTime modDate, string transactionId)
        {
            CustomEntityList<CustomSubEntity> ceList = null;

            // ExistFlag stays 1 when no record matches.
            ExistFlag = 1;

            ceList = QSalesDataTable.GetCustomEntities(new SortCriteria[] { },
                new IFilterCriteria[] { new ComparisonFilterCriteria(qbfd_InvoiceId, ComparisonFilterCriteria.Operation.EqualTo, transactionId) }
                );

            if (ceList == null || ceList.Count == 0) return null;

            // If several records share the invoice ID, only the first is used.
            CustomSubEntity rec = ceList[0];

            // The time of day is dropped, and a missing or non-date value becomes
            // DateTime.MinValue.
            DateTime tmpCreateDate = (rec.Fields[qb_s_DateModified, true] as DateTime?).GetValueOrDefault(DateTime.MinValue).Date;
            if(tmpCreateDate == DateTime.MinValue)
            {
                ExistFlag = 2;
            }

            // A stored day before modDate's day gives 2, while the same day or later gives 3. If
            // modDate is also MinValue, a missing date ends as 3, overriding the earlier 2.
            if (tmpCreateDate < modDate.Date)
            {
                ExistFlag = 2;
                return rec;
            }
            else
            {
                ExistFlag = 3;
                return rec;
            }
        }

        public CustomSubEntity GetTransactionById(Guid transactionId)
        {
            CustomEntityList<CustomSubEntity> ceList = null;
            // This overload matches on record ID and leaves ExistFlag unchanged.
            ceList = QSalesDataTable.GetCustomEntitiesByID(new SortCriteria[] { }, new Guid[] { transactionId });
            if (ceList == null || ceList.Count == 0) return null;

            return ceList[0];
        }

        public void DeleteTransaction(CustomSubEntity en)
        {
            // Runs a lookup on the items table for rows whose link column holds this record's ID,
            // and only then deletes the record.
            lookupEngine.Execute(string.Format("{0}.[{1}] = '{2}'", QSalesItemsTable.EntityDescriptor.TableName, qbfdi_QbSalesData.ColumnName, en.ID));
            QSalesDataTable.DeleteCustomEntity(en);
        }

        public void DeleteRecurringTransaction(CustomSubEntity en)
        {
            // Uses the same items-table lookup, keyed on the recurring record's ID.
            lookupEngine.Execute(string.Format("{0}.[{1}] = '{2}'", QSalesItemsTable.EntityDescriptor.TableName, qbfdi_QbSalesData.ColumnName, en.ID));
            QSalesRecurTable.DeleteCustomEntity(en);
        }
    }
}
