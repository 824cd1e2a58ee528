/*
 * Adds opportunity field helpers to the BuildFields form. One creates a character lookup field on
 * opportunity records through the framework. The other two map an alias to a field's internal
 * name, searching opportunity fields or opportunity-product fields, and return null if nothing
 * matches.
 */
using System;
using System.Runtime.CompilerServices;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;

namespace QBImportTable
{
	public partial class BuildFields:DevExpress.XtraEditors.XtraForm
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CreateProdServCharField(string Name, string DisplayName,ActFramework fwk)
		{
		try
		{
		FieldDescriptor Field;
		FieldDataType DT=FieldDataType.Character;
		FieldDescriptor localField = new FieldDescriptor(DisplayName, Name, RecordType.Opportunity, DT);
		// The lookup flag is set before CreateField so the field is created as a lookup.
		localField.IsLookup =true;
		Field=localField;
		fwk.Fields.CreateField(Field);
		}
		catch(Exception)
		{}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string FindOpportunityField(string OppAlias,ActFramework fwk)
		{ string Ret=null;
		MutableEntityFieldDescriptor[] FieldDesc=(MutableEntityFieldDescriptor[])fwk.Configuration.OpportunitiesEntityDescriptor.GetFieldDescriptors();
		for(int i=0;i<FieldDesc.Length;i++)
		{
		// String equality here is case-sensitive, and only the first matching alias is used.
		if(FieldDesc[i].Alias == OppAlias)
		{
		Ret=FieldDesc[i].Name;
		break;
		}
		}
		// Null when no key matches.
		return Ret;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string ProdServFed(string OppAlias,ActFramework fwk)
		{ string Ret=null;
		// Searches the product manager's opportunity-product descriptors, not the opportunity
		// entity's own fields.
		CustomEntityFieldDescriptor[] FieldDesc=((ProductManager)fwk.Products).OpportunityProductManager.GetFieldDescriptors() as CustomEntityFieldDescriptor[];
		for(int i=0;i<FieldDesc.Length;i++)
		{
		if(FieldDesc[i].Alias == OppAlias)
		{
		Ret=FieldDesc[i].Name;
		break;
		}
		}
		return Ret;
		}
	}
}
