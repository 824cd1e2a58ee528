/*
 * Finds an Act! contact field descriptor by display name among those the session's contact manager
 * returns.
 */
using Act.Framework.Opportunities;
using Act.Framework;
using Keystroke.InteropQBFC8;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace QBImportTable
{
    // One-line forwarders the class calls, in the shape of the same-named ones in the other classes.
    partial class QBCTab
    {
        public static Act.Framework.Contacts.ContactFieldDescriptor FindContactField(string F)
        {
        	Act.Framework.Contacts.ContactFieldDescriptor[] feds;
        	
        	feds = (Act.Framework.Contacts.ContactFieldDescriptor[]) GetContactFieldDescriptors4(QBCore._act.ActFramework.Contacts);
        	
        	int cnt = 0;
        	bool match = false;
        	while(cnt < feds.Length && match == false)
        	{
        		// This is an exact, case-sensitive match, and the loop stops at the first equal
        		// name.
        		match = (feds[cnt].DisplayName == F);				
        		cnt++;
        	}
        	
        	// cnt is incremented after match is set, so the found descriptor sits at cnt-1; no
        	// match, or no descriptors at all, returns null.
        	if (match)
        		return feds[cnt-1];
        	else
        		return null;
        }

    }
}
