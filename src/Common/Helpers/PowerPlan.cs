/*
 * Reads the friendly name of the active power scheme and switches the active scheme between two
 * fixed scheme GUIDs through native power-management calls. Native buffers are released in finally
 * blocks whether or not the calls succeed. Failures are logged, and the caller gets an empty
 * string or a silent return instead of an exception.
 */
using PelteVel.PCImage.Common;
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using PelteVel.PCImage.Models;

namespace PelteVel.PCImage.Models
{
	public static class PowerPlan
	{
		#region Fields

		private static readonly Guid GuidMaxPowerSavings = new Guid(0xa1841308, 0x3541, 0x4fab, 0xbc, 0x81, 0xf7, 0x15, 0x56, 0xf2, 0xb, 0x4a);

		private static readonly Guid GuidBalancedPower = new Guid(0x381b4222, 0xf694, 0x41f0, 0x96, 0x85, 0xff, 0x5b, 0xb2, 0x60, 0xdf, 0x2e);

		#endregion

		#region Properties (1) 

		public static string CurrentPowerScheme
		{
			get
			{
				IntPtr pszName = default(IntPtr);
				IntPtr ppGuid = IntPtr.Zero;

				try
				{
					// A zero return means success; ppGuid then points to memory allocated by the
					// native call, which is why it is released with LocalFree rather than
					// FreeHGlobal.
					if (NativeMethods.PowerGetActiveScheme(IntPtr.Zero, ref ppGuid) == 0)
					{
						uint bufferSize = 0;

						//Call first time to get length of the string.
						if (NativeMethods.PowerReadFriendlyName(IntPtr.Zero, ppGuid, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, ref bufferSize) == 0)
						{
							// bufferSize is a byte count filled in by the first call with a null
							// buffer, so it sizes the allocation that the second call writes the
							// UTF-16 name into.
							pszName = Marshal.AllocHGlobal((int)bufferSize);
							if (pszName != IntPtr.Zero)
							{
								if (NativeMethods.PowerReadFriendlyName(IntPtr.Zero, ppGuid, IntPtr.Zero, IntPtr.Zero, pszName, ref bufferSize) == 0)
									return Marshal.PtrToStringUni(pszName);
							}
							else
								throw new Exception();
						}
					}
				}
				catch (Exception ex)
				{
					Logging.WriteLogEntry("Exception occurred in getting current power plan.", ex, TraceEventType.Error);
				}
				finally
				{
					Marshal.FreeHGlobal(pszName);
					NativeMethods.LocalFree(ppGuid);
				}

				// Reached on any non-zero native return code or after a logged exception.
				return string.Empty;
			}
		}

		#endregion Properties

		#region Methods (1) 

		public static void SetPowerPlan(PowerPlanType plan)
		{
			IntPtr pGuid = IntPtr.Zero;

			try
			{
				// The GUID is copied into unmanaged memory because the native call takes a
				// pointer; any plan value other than BalancedMode writes GuidMaxPowerSavings.
				pGuid = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid)));

				switch (plan)
				{
					case PowerPlanType.OnePercentSavingsMode:
						Marshal.StructureToPtr(GuidMaxPowerSavings, pGuid, true);
						break;

					case PowerPlanType.BalancedMode:
						Marshal.StructureToPtr(GuidBalancedPower, pGuid, true);
						break;

					default:
						Marshal.StructureToPtr(GuidMaxPowerSavings, pGuid, true);
						break;
				}

				NativeMethods.PowerSetActiveScheme(IntPtr.Zero, pGuid);
			}
			catch (Exception ex)
			{
				Logging.WriteLogEntry("Exception occurred in setting power plan.", ex, TraceEventType.Error);
			}
			finally
			{
				Marshal.FreeHGlobal(pGuid);
			}
		}

		#endregion Methods
	}
}
