namespace QBImportTable
{
    partial class CreateInvoice
    {
        #region snippet_populateTerms
        public void populateTerms()
        {
            Keystroke.InteropQBFC8.QBSessionManager sessionManager = null;
            bool createdSession = false;
            bool createSession = false;

            sessionManager = new Keystroke.InteropQBFC8.QBSessionManagerClass();

            try
            {
                try
                {
                    if (QBCore.QBTermsCache != null)
                    {
                        createdSession = true;
                    }
                }
                catch
                {
                }

                //if the cache does not exist, create one
                if (createdSession == false)
                {
                    sessionManager.OpenConnection(ApplicationName, "");
                    sessionManager.BeginSession("", Keystroke.InteropQBFC8.ENOpenMode.omDontCare);
                    createSession = true;
                    Keystroke.InteropQBFC8.IMsgSetRequest requestMessageSet = (Keystroke.InteropQBFC8.IMsgSetRequest)sessionManager.CreateMsgSetRequest(6);
                    requestMessageSet.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;
                    Keystroke.InteropQBFC8.ITermsQuery termsQuery = (Keystroke.InteropQBFC8.ITermsQuery)requestMessageSet.AppendTermsQueryRq();
                    Keystroke.InteropQBFC8.IMsgSetResponse responseMessageSet = (Keystroke.InteropQBFC8.IMsgSetResponse)sessionManager.DoRequests(requestMessageSet);
                    QBCore.QBTermsCache = (Keystroke.InteropQBFC8.IResponse)responseMessageSet.ResponseList.GetAt(0);
                    createSession = true;
                }

                Keystroke.InteropQBFC8.IORTermsRetList tRList = QBCore.QBTermsCache.Detail as Keystroke.InteropQBFC8.IORTermsRetList;

                if (tRList.Count > 0)
                {
                    for (int i = 0; i <= tRList.Count - 1; i++)
                    {
                        Keystroke.InteropQBFC8.IORTermsRet tRes = (Keystroke.InteropQBFC8.IORTermsRet)tRList.GetAt(i);
                        switch (tRes.ortPTermsRetType)
                        {
                            //Date Driven Terms
                            case Keystroke.InteropQBFC8.ENORTermsRet.ortrDateDrivenTermsRet:
                                Keystroke.InteropQBFC8.IDateDrivenTermsRet tRet = (Keystroke.InteropQBFC8.IDateDrivenTermsRet)tRes.DateDrivenTermsRet;

                                this.cmb_Terms.Properties.Items.Add(tRet.Name.GetValue());
                                break;

                            //Standard Terms
                            case Keystroke.InteropQBFC8.ENORTermsRet.ortrStandardTermsRet:
                                Keystroke.InteropQBFC8.IStandardTermsRet tRet1 = (Keystroke.InteropQBFC8.IStandardTermsRet)tRes.StandardTermsRet;

                                this.cmb_Terms.Properties.Items.Add(tRet1.Name.GetValue());
                                break;
                        }
                    }
                }

                if (createSession)
                {
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }
            }
            catch
            {
                if (createSession)
                {
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }
            }
        }
        #endregion snippet_populateTerms

        public void CacheQBItems()
        {
            Keystroke.InteropQBFC8.QBSessionManager sessionManager = null;
            bool createdSession = false;
            bool createSession = false;

            sessionManager = new Keystroke.InteropQBFC8.QBSessionManagerClass();

            try
            {
                try
                {
                    if (QBCore.QBItemCache != null)
                    {
                        createdSession = true;
                    }
                }
                catch
                {
                }

                //if the cache does not exist, create one
                if (createdSession == false)
                {
                    sessionManager.OpenConnection(ApplicationName, "");
                    sessionManager.BeginSession("", Keystroke.InteropQBFC8.ENOpenMode.omDontCare);
                    createSession = true;
                    Keystroke.InteropQBFC8.IMsgSetRequest requestMessageSet = (Keystroke.InteropQBFC8.IMsgSetRequest)sessionManager.CreateMsgSetRequest(6);
                    requestMessageSet.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;
                    Keystroke.InteropQBFC8.IItemQuery itemQuery = (Keystroke.InteropQBFC8.IItemQuery)requestMessageSet.AppendItemQueryRq();
                    Keystroke.InteropQBFC8.IMsgSetResponse responseMessageSet = (Keystroke.InteropQBFC8.IMsgSetResponse)sessionManager.DoRequests(requestMessageSet);
                    QBCore.QBItemCache = (Keystroke.InteropQBFC8.IResponse)responseMessageSet.ResponseList.GetAt(0);
                    createSession = true;
                }

                Keystroke.InteropQBFC8.IORItemRetList iRList = QBCore.QBItemCache.Detail as Keystroke.InteropQBFC8.IORItemRetList;

                if (iRList.Count > 0)
                {
                    for (int i = 0; i <= iRList.Count - 1; i++)
                    {
                        try
                        {
                            Keystroke.InteropQBFC8.IORItemRet iRes = (Keystroke.InteropQBFC8.IORItemRet)iRList.GetAt(i);

                            Keystroke.InteropQBFC8.ENORItemRet itemRetType = iRes.ItemRetType;
                            switch (iRes.ItemRetType)
                            {
                                case Keystroke.InteropQBFC8.ENORItemRet.ortItemServiceRet:
                                    //  Service  //
                                    Keystroke.InteropQBFC8.IItemServiceRet SerRet = (Keystroke.InteropQBFC8.IItemServiceRet)iRes.ItemServiceRet;
                                    this.Item.Items.Add(SerRet.FullName.GetValue());
                                    break;
                                case Keystroke.InteropQBFC8.ENORItemRet.ortItemNonInventoryRet:
                                    Keystroke.InteropQBFC8.IItemNonInventoryRet NonIRet = (Keystroke.InteropQBFC8.IItemNonInventoryRet)iRes.ItemNonInventoryRet;
                                    this.Item.Items.Add(NonIRet.FullName.GetValue());
                                    break;
                                case Keystroke.InteropQBFC8.ENORItemRet.ortItemPaymentRet:
                                    Keystroke.InteropQBFC8.IItemPaymentRet PayRet = (Keystroke.InteropQBFC8.IItemPaymentRet)iRes.ItemPaymentRet;
                                    this.Item.Items.Add(PayRet.Name.GetValue());
                                    break;
                                case Keystroke.InteropQBFC8.ENORItemRet.ortItemSalesTaxRet:
                                    Keystroke.InteropQBFC8.IItemSalesTaxRet SaTax = (Keystroke.InteropQBFC8.IItemSalesTaxRet)iRes.ItemSalesTaxRet;
                                    this.Item.Items.Add(SaTax.Name.GetValue());
                                    break;
                                case Keystroke.InteropQBFC8.ENORItemRet.ortItemOtherChargeRet:
                                    Keystroke.InteropQBFC8.IItemOtherChargeRet OCharge = (Keystroke.InteropQBFC8.IItemOtherChargeRet)iRes.ItemOtherChargeRet;
                                    this.Item.Items.Add(OCharge.Name.GetValue());
                                    break;
                                case Keystroke.InteropQBFC8.ENORItemRet.ortItemDiscountRet:
                                    Keystroke.InteropQBFC8.IItemDiscountRet DiscRet = (Keystroke.InteropQBFC8.IItemDiscountRet)iRes.ItemDiscountRet;
                                    this.Item.Items.Add(DiscRet.Name.GetValue());
                                    break;
                                case Keystroke.InteropQBFC8.ENORItemRet.ortItemSubtotalRet:
                                    Keystroke.InteropQBFC8.IItemSubtotalRet Subtotal = (Keystroke.InteropQBFC8.IItemSubtotalRet)iRes.ItemSubtotalRet;
                                    this.Item.Items.Add(Subtotal.Name.GetValue());
                                    break;
                                case Keystroke.InteropQBFC8.ENORItemRet.ortItemInventoryRet:
                                    Keystroke.InteropQBFC8.IItemInventoryRet InvRet = (Keystroke.InteropQBFC8.IItemInventoryRet)iRes.ItemInventoryRet;
                                    this.Item.Items.Add(InvRet.Name.GetValue());
                                    break;
                                case Keystroke.InteropQBFC8.ENORItemRet.ortItemSalesTaxGroupRet:
                                    Keystroke.InteropQBFC8.IItemSalesTaxGroupRet STGRet = (Keystroke.InteropQBFC8.IItemSalesTaxGroupRet)iRes.ItemSalesTaxGroupRet;
                                    this.Item.Items.Add(STGRet.Name.GetValue());
                                    break;
                                default:
                                    System.Windows.Forms.MessageBox.Show(GetValueByIndex(56654) + itemRetType.ToString());
                                    break;
                            }

                        }
                        catch
                        {
                        }
                    }
                }

                if (createSession == true)
                {
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());

                if (createSession == true)
                {
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }

                return;
            }
        }

        public void CacheCustomerMessage()
        {
            Keystroke.InteropQBFC8.QBSessionManager sessionManager = null;
            bool createdSession = false;
            bool createSession = false;

            sessionManager = new Keystroke.InteropQBFC8.QBSessionManagerClass();

            try
            {
                try
                {
                    if (QBCore.QBCustomerMessageCache != null)
                    {
                        createdSession = true;
                    }
                }
                catch
                {
                }

                //Cache does not exist
                if (createdSession == false)
                {
                    sessionManager.OpenConnection(ApplicationName, "");
                    sessionManager.BeginSession("", Keystroke.InteropQBFC8.ENOpenMode.omDontCare);
                    createSession = true;
                    Keystroke.InteropQBFC8.IMsgSetRequest requestMessageSet = (Keystroke.InteropQBFC8.IMsgSetRequest)sessionManager.CreateMsgSetRequest(6);
                    requestMessageSet.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;
                    Keystroke.InteropQBFC8.ICustomerMsgQuery customerQuery = (Keystroke.InteropQBFC8.ICustomerMsgQuery)requestMessageSet.AppendCustomerMsgQueryRq();

                    Keystroke.InteropQBFC8.IMsgSetResponse responseMessageSet = (Keystroke.InteropQBFC8.IMsgSetResponse)sessionManager.DoRequests(requestMessageSet);

                    QBCore.QBCustomerMessageCache = (Keystroke.InteropQBFC8.IResponse)responseMessageSet.ResponseList.GetAt(0);
                    createSession = true;
                }

                Keystroke.InteropQBFC8.ICustomerMsgRetList cMList = QBCore.QBCustomerMessageCache.Detail as Keystroke.InteropQBFC8.ICustomerMsgRetList;

                if (cMList.Count > 0)
                {
                    for (int i = 0; i <= cMList.Count - 1; i++)
                    {
                        Keystroke.InteropQBFC8.ICustomerMsgRet cMR = (Keystroke.InteropQBFC8.ICustomerMsgRet)cMList.GetAt(i);
                        this.cmb_CustomerMessage.Properties.Items.Add(cMR.Name.GetValue());
                    }
                }

                if (createSession)
                {
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }
            }
            catch
            {
                if (createSession)
                {
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }
            }
        }
    }
}
