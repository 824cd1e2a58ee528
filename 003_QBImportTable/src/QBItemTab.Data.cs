/*
 * Fills the first table of dataSet1 with item rows built from the custom sub-entities of the
 * contact that the Act application currently shows, but only when a manager is present and the
 * license includes the POLS product. LoadGridData reads each entity's fields as text and keeps
 * only entities whose qsInvoices value contains SO, IV or SR. It then splits the multi-line fields
 * into one grid row per line of the product_Desc_smart text. The shared columnFieldNames array is
 * refilled before each row is added, and editButton_Click simply reruns the load. A trace switch
 * is exposed through Switch and created on first use.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Security.Cryptography;

using Act.Shared;
using Act.Shared.Diagnostics;
using Act.Shared.Collections;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Opportunities;

using Act.UI;


namespace QBImportTable
{
	public sealed partial class QBItemTab : System.Windows.Forms.UserControl
	{
		#region actApplication

		/// <summary>
		/// Created on first read and then cached in traceSwitch, so every later caller gets the
		/// same instance; it is built from the QBTab type rather than this class.
		/// </summary>
		public static TraceSwitch Switch
		{
			get
			{
				if ( traceSwitch == null )
					traceSwitch = new TraceSwitch( typeof( QBTab ) );

				return traceSwitch;
			}
		}

		#endregion


		/// <summary>
		/// Rebuilds the grid on each call, and every failure is swallowed at some level. A missing
		/// application, manager, license or contact leaves the table untouched, while an error
		/// after the rows are cleared leaves whatever rows were added so far.
		/// </summary>
		public void LoadGridData()
		{
			try
			{
				if ( actApplication != null )
				{
					if ( manager != null )
					{
						// Without the POLS product in the Act license nothing is loaded, and the
						// grid keeps its current rows.
						if ( manager.ActLicense.HasProduct( IntegratableProducts.POLS ) )
						{
							// A direct cast, so an active item that is not a Contact throws; the
							// outermost catch absorbs it and the grid stays as it was.
							Contact contact = ( Contact )actApplication.ActiveItem;
							if ( contact != null )
							{
								if ( manager != null )
								{
									CustomEntityList<Policy> subEntities = manager.GetCustomSubEntities( contact, null );
									if ( subEntities != null )
									{
										CustomEntityFieldDescriptor[] customFieldDescriptors = manager.GetFields();                                        
										// Rows are cleared only after a sub-entity list has been
										// obtained, so earlier rows survive when the contact
										// yields no list.
										dataSet1.Tables[ 0 ].Rows.Clear();
										
										for ( int i = 0; i < subEntities.Count; ++i )
										{
											// Per-entity guard: any exception inside, including a
											// failed read of Customer:Job:Item or qsInvoices,
											// skips just this entity and moves on to the next.
											try
											{
												string PolicyName = "";
												string Material = "";

												// These two reads have no try of their own, so
												// unlike the fields below they must succeed for the
												// entity to appear at all.
												Material = subEntities[ i ].GetCustomFieldValue( CustomEntityFieldName( "Customer:Job:Item" ), true ).ToString();
												PolicyName = subEntities[ i ].GetCustomFieldValue( CustomEntityFieldName( "qsInvoices" ), true ).ToString();

												// 限制物料品項新增方式，需要用於QB發票的產品才要新增物料品項資料
												if ( !PolicyName.Contains( "SO" ) && !PolicyName.Contains( "IV" ) && !PolicyName.Contains( "SR" ) )
													continue;

												string ItemDesc = "";
												ItemDesc = subEntities[ i ].GetCustomFieldValue( CustomEntityFieldName( "Description_product" ), true ).ToString();
												string Desc = "";
												// Each optional field is read in its own try. A
												// failed read leaves the field as the empty string,
												// and the entity still produces rows, with a blank
												// cell for that field.
												try
												{
													Desc = subEntities[ i ].GetCustomFieldValue( CustomEntityFieldName( "product_Desc_smart" ), true ).ToString();
												}
												catch { }

												string ItemType = "";
												try
												{
													ItemType = subEntities[ i ].GetCustomFieldValue( CustomEntityFieldName( "Type" ), true ).ToString();
												}
												catch { }
												string parent = "";
												try
												{
													parent = subEntities[ i ].GetCustomFieldValue( CustomEntityFieldName( "Parent(Sales_Category)" ), true ).ToString();
												}
												catch { }
												string qty = "";
												try
												{
													qty = subEntities[ i ].GetCustomFieldValue( CustomEntityFieldName( "qty" ), true ).ToString();
												}
												catch { }
												string variance = "";
												try
												{
													variance = subEntities[ i ].GetCustomFieldValue( CustomEntityFieldName( "variance" ), true ).ToString();
												}
												catch { }
												string assetAccount = "";
												try
												{
													assetAccount = subEntities[ i ].GetCustomFieldValue( CustomEntityFieldName( "assetAccount" ), true ).ToString();
												}
												catch { }
												string cogsAccount = "";
												try
												{
													cogsAccount = subEntities[ i ].GetCustomFieldValue( CustomEntityFieldName( "cogsAccount" ), true ).ToString();
												}
												catch { }
												string inventory = "";
												string unitprice = "";
												string unit = "";
												try
												{
													inventory = subEntities[ i ].GetCustomFieldValue( CustomEntityFieldName( "inventoryAccount" ), true ).ToString();
												}
												catch { }
												try
												{
													unitprice = subEntities[ i ].GetCustomFieldValue( CustomEntityFieldName( "unitprice" ), true ).ToString();
												}
												catch { }
												try
												{
													unit = subEntities[ i ].GetCustomFieldValue( CustomEntityFieldName( "unit" ), true ).ToString();
												}
												catch { }


												// The number of '\n' characters in the description
												// sets how many rows the entity can yield: spliter
												// line breaks give up to spliter + 1 rows. For
												// example, two description lines give spliter 1 and
												// passes for j = 0 and j = 1.
												int spliter = 0;
												for ( int s = 0; s < Desc.Length; s++ )
												{
													if ( Desc[ s ] == '\n' ) spliter++;
												}

												int j = 0;
												// Each pass emits at most one row. All rows of an
												// entity repeat Material and ItemDesc in columns 0
												// and 1, while columns 2 to 11 take the matching
												// line of each multi-line field.
												while ( j <= spliter )
												{
													columnFieldNames[ 0 ] = Material;
													columnFieldNames[ 1 ] = ItemDesc;

													// The last pass takes whatever text is left in each
													// field and strips any remaining Environment.NewLine
													// sequences. Leftover lines from fields with more
													// lines than Desc are therefore joined into this
													// final cell.
													if ( j == spliter )
													{
														columnFieldNames[ 2 ] = ItemType.Replace( Environment.NewLine, "" );
														columnFieldNames[ 3 ] = Desc.Replace( Environment.NewLine, "" );
														columnFieldNames[ 4 ] = parent.Replace( Environment.NewLine, "" );
														columnFieldNames[ 5 ] = variance.Replace( Environment.NewLine, "" );
														columnFieldNames[ 6 ] = qty.Replace( Environment.NewLine, "" );
														columnFieldNames[ 7 ] = assetAccount.Replace( Environment.NewLine, "" );
														columnFieldNames[ 8 ] = cogsAccount.Replace( Environment.NewLine, "" );
														columnFieldNames[ 9 ] = inventory.Replace( Environment.NewLine, "" );
														columnFieldNames[ 10 ] = unitprice.Replace( Environment.NewLine, "" );
														columnFieldNames[ 11 ] = unit.Replace( Environment.NewLine, "" );
													}
													else
													{
														// Puts the text before the first Environment.NewLine
														// into the column and keeps the rest for the next
														// pass. When no line break is left, IndexOf gives -1
														// and Substring throws. The catch then puts the
														// whole remaining value in the column without
														// consuming it, so a single-line field repeats on
														// every row of the entity.
														try
														{
															var tempitem = Desc;
															int tempindex1 = tempitem.IndexOf( Environment.NewLine );
															string line = Desc.Substring( 0, tempindex1 );
															Desc = tempitem.Substring( tempindex1 + Environment.NewLine.Length, tempitem.Length - tempindex1 - Environment.NewLine.Length );
															columnFieldNames[ 3 ] = line.Replace( Environment.NewLine, "" );
														}
														catch
														{
															columnFieldNames[ 3 ] = Desc;
														}
														// Same split as for the description, applied to the
														// type; with "T1" and "T2" on two lines, pass 0 gets
														// T1 here and the final pass gets T2.
														try
														{
															var tempitem = ItemType;
															int tempindex1 = tempitem.IndexOf( Environment.NewLine );
															string line = ItemType.Substring( 0, tempindex1 );
															ItemType = tempitem.Substring( tempindex1 + Environment.NewLine.Length, tempitem.Length - tempindex1 - Environment.NewLine.Length );
															columnFieldNames[ 2 ] = line.Replace( Environment.NewLine, "" );
														}
														catch
														{
															columnFieldNames[ 2 ] = ItemType;
														}
														try
														{
															var tempitem = parent;
															int tempindex1 = tempitem.IndexOf( Environment.NewLine );
															string line = parent.Substring( 0, tempindex1 );
															parent = tempitem.Substring( tempindex1 + Environment.NewLine.Length, tempitem.Length - tempindex1 - Environment.NewLine.Length );
															columnFieldNames[ 4 ] = line.Replace( Environment.NewLine, "" );
														}
														catch
														{
															columnFieldNames[ 4 ] = parent;
														}
														try
														{
															var tempitem = variance;
															int tempindex1 = tempitem.IndexOf( Environment.NewLine );
															string line = variance.Substring( 0, tempindex1 );
															variance = tempitem.Substring( tempindex1 + Environment.NewLine.Length, tempitem.Length - tempindex1 - Environment.NewLine.Length );
															columnFieldNames[ 5 ] = line.Replace( Environment.NewLine, "" );
														}
														catch
														{
															columnFieldNames[ 5 ] = variance;
														}
														try
														{
															var tempitem = qty;
															int tempindex1 = tempitem.IndexOf( Environment.NewLine );
															string line = qty.Substring( 0, tempindex1 );
															qty = tempitem.Substring( tempindex1 + Environment.NewLine.Length, tempitem.Length - tempindex1 - Environment.NewLine.Length );
															columnFieldNames[ 6 ] = line.Replace( Environment.NewLine, "" );
														}
														catch
														{
															columnFieldNames[ 6 ] = qty;
														}
														try
														{
															var tempitem = assetAccount;
															int tempindex1 = tempitem.IndexOf( Environment.NewLine );
															string line = assetAccount.Substring( 0, tempindex1 );
															assetAccount = tempitem.Substring( tempindex1 + Environment.NewLine.Length, tempitem.Length - tempindex1 - Environment.NewLine.Length );
															columnFieldNames[ 7 ] = line.Replace( Environment.NewLine, "" );
														}
														catch
														{
															columnFieldNames[ 7 ] = assetAccount;
														}
														try
														{
															var tempitem = cogsAccount;
															int tempindex1 = tempitem.IndexOf( Environment.NewLine );
															string line = cogsAccount.Substring( 0, tempindex1 );
															cogsAccount = tempitem.Substring( tempindex1 + Environment.NewLine.Length, tempitem.Length - tempindex1 - Environment.NewLine.Length );
															columnFieldNames[ 8 ] = line.Replace( Environment.NewLine, "" );
														}
														catch
														{
															columnFieldNames[ 8 ] = cogsAccount;
														}
														try
														{
															var tempitem = inventory;
															int tempindex1 = tempitem.IndexOf( Environment.NewLine );
															string line = inventory.Substring( 0, tempindex1 );
															inventory = tempitem.Substring( tempindex1 + Environment.NewLine.Length, tempitem.Length - tempindex1 - Environment.NewLine.Length );
															columnFieldNames[ 9 ] = line.Replace( Environment.NewLine, "" );
														}
														catch
														{
															columnFieldNames[ 9 ] = inventory;
														}
														try
														{
															var tempitem = unitprice;
															int tempindex1 = tempitem.IndexOf( Environment.NewLine );
															string line = unitprice.Substring( 0, tempindex1 );
															unitprice = tempitem.Substring( tempindex1 + Environment.NewLine.Length, tempitem.Length - tempindex1 - Environment.NewLine.Length );
															columnFieldNames[ 10 ] = line.Replace( Environment.NewLine, "" );
														}
														catch
														{
															columnFieldNames[ 10 ] = unitprice;
														}
														try
														{
															var tempitem = unit;
															int tempindex1 = tempitem.IndexOf( Environment.NewLine );
															string line = unit.Substring( 0, tempindex1 );
															unit = tempitem.Substring( tempindex1 + Environment.NewLine.Length, tempitem.Length - tempindex1 - Environment.NewLine.Length );
															columnFieldNames[ 11 ] = line.Replace( Environment.NewLine, "" );
														}
														catch
														{
															columnFieldNames[ 11 ] = unit;
														}
														// On a pass that is not the last, a line with both
														// description and type empty adds no row. For
														// example, a description with a blank middle line
														// and an empty single-line type skips the middle
														// row. j still advances, so the loop ends.
														if ( columnFieldNames[ 3 ] == "" && columnFieldNames[ 2 ] == "" )
														{
															j++;
															continue;
														}
													}

													// The new row takes the array's current values, so
													// refilling columnFieldNames on the next pass does
													// not change rows already added.
													DataRow newrow = dataSet1.Tables[ 0 ].Rows.Add( columnFieldNames );

													j++;
												}
											}
											catch
											{
												// A failure partway through an entity keeps the rows
												// it had already added and goes on with the next
												// entity.
												continue;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch { }
		}


		/// <summary>
		/// Reloads the grid from the active contact when clicked. LoadGridData already swallows its
		/// own errors, and this catch absorbs anything else.
		/// </summary>
		public void editButton_Click( object sender, System.EventArgs e )
		{
			try
			{
				LoadGridData();
			}
			catch { }
		}
	}
}
