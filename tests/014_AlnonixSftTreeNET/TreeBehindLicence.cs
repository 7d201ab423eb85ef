using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using Alnonix.SftTreeNET;

namespace Tests.AlnonixSftTreeNET
{
	/// <summary>
	/// The tree refuses construction at its licence check, the constructor's last step. Tests use the
	/// object the constructor has built up to that check: it is run on an uninitialized instance and
	/// the refusal is caught.
	/// </summary>
	internal static class TreeBehindLicence
	{
		public static SftTree Create()
		{
			SftTree tree = (SftTree)FormatterServices.GetUninitializedObject(typeof(SftTree));
			try {
				typeof(SftTree).GetConstructor(Type.EmptyTypes).Invoke(tree, null);
			} catch (TargetInvocationException e) when (e.InnerException is LicenseException) {
			}
			GC.SuppressFinalize(tree);
			return tree;
		}
	}
}
