using System;
using System.Text;

namespace Jalrivo.Gaming.Decoder {
	enum base64MessageType_e {
		MSG_ERROR = 0,			// user error message
		MSG_TEST = 1,			// server test message (depricated)
		MSG_TEST2 = 2,			// client test message (depricated)
		MSG_SCOREBOARD = 3,		// scoreboard update
		MSG_SCOREBOARD_NOTEAM,	// team-game scoreboard update
		MSG_TEAMINFO = 5,		// team info (health, ammo, stats)
		MSG_POPUP = 6,			// popup messages
		MSG_ENTINFO_ALLIES,		// entity info (eg health bar!) (this etpro)
		MSG_ENTINFO_AXIS,		// axis entity info
		MSG_ENTINFO_SPEC,		// spec entity info
		MSG_EV_GLOBAL_TEAM_SOUND,	// indicate team announce sounds
		MSG_TEXT,			// pm / c / s popup msgs
		MSG_LIMBOUPDATE,				// limbo count en view
		MSG_SPEAKERSTATE,	//All the unneeded speaker events. We had to eleminate these to support scripts, which enumerate over all entities, and change those sped up significiantly ...
		MSG_MAX
	}

	enum msgText_e {
		TEXT_NONE = 0,		/* no message */
		TEXT_LANDMINE_ARMING,	/* Landmine has been armed */
		TEXT_LANDMINE_ARMED,	/* You have {1|%d} landmine{s} remaining. */
		TEXT_LANDMINE_DEFUSING,	/* Landmine begins to defuse */
		TEXT_LANDMINE_DEFUSED,	/* You have defused a landmine */
		TEXT_LANDMINE_CANNOT,	/* Cannot do that, since last one hasn't armed yet */
		TEXT_LANDMINE_TOOMANY,	/* You have already placed all your landmines! */
		TEXT_LANDMINE_REPORTED, /* You can't pick up a mine that's been reported! */
		TEXT_REVIVED,		/* revived */
		TEXT_SATCHEL_DISARMING,	/* Satchel Charge being disarmed */
		TEXT_SATCHEL_DISARMED,	/* Satchel Charge disarmed */
		TEXT_DYNAMITE_SET,	/* Dynamite set */
		TEXT_DYNAMITE_ARMING,	/* Dynamite arming */
		TEXT_DYNAMITE_ARMED,	/* Dynamite has been armed */
		TEXT_DYNAMITE_DEFUSING, /* Dynamite being deactivated */
		TEXT_DYNAMITE_FRIENDLYOBJ,	/* Dynamite near friendly object */
		TEXT_CONSTRUCTING,	/* Constructing ... */
		TEXT_WARNING_CONSTRUCTION,	/* constructible is in the way! */
		TEXT_REPAIRED_MG,	/* Machinegun repaired */
		TEXT_MAX
	}

	enum MsgType {
		PM_DYNAMITE,
		PM_OBJECTIVE,
		TEXT,
		NONE
	}

	public class ETExporter : ExporterBase {
		#region init
		public ETExporter(IDemo demo) : base(demo) {
		}
		#endregion init

		public override void CutDemo() {
			base.CutDemo();
		}

		public override void OnWriteDeltaEntity(ref Entity to) {
			if (!to.remove) {
				// Speakers
				if (IsEvent(ET_EventType.EV_SHAKE, to)
					&& ((Demo.ExportSettings.ExportFlags & EditFlags.Remove_ScreenShake) == EditFlags.Remove_ScreenShake)) {
					to.remove = true;
				}
			}
		}

		/// <summary>
		/// Checks the eventType of an entity to see if it matches the input.
		/// </summary>
		/// <param name="eventType">The event to check for.</param>
		/// <param name="ent">The entity containing the data we want to check.</param>
		/// <returns>Returns true if the entity matches the requested event type.</returns>
		public bool IsEvent(ET_EventType eventType, Entity ent) {
			var t = -1;
			if (ent.eType > (int)ET_EntityTypes.ET_EVENTS) {
				t = ent.eType - (int)ET_EntityTypes.ET_EVENTS; //In etproGame team-sounds events are offset by EV_TEAMSOUND_OFFSET if the teamUpdate flag is set, then in ET itself that is reversed.
			} else {
				t = ent.eType;
			}
			// Check the entity event type and filter the flag bits ...
			var type = (ET_EventType)(t & ~Demo.Config.EV_EVENT_BITS);

			if (type == eventType) {
				return true;
			} else {
				return false;
			}
		}

		public override bool RemoveETPROCommand(ServerCommand command) {
			var msg = new ETPro(command.FullCommand.Substring(1));

			if (msg.Type == base64MessageType_e.MSG_POPUP) {
				if ((Demo.ExportSettings.ExportFlags & EditFlags.Remove_EtproPopups) == EditFlags.Remove_EtproPopups) {
					msg = null;
					return true;
				}

				if (msg.PopupType == MsgType.PM_DYNAMITE
					&& (Demo.ExportSettings.ExportFlags & EditFlags.Remove_EtproDynamitePopups) == EditFlags.Remove_EtproDynamitePopups) {
					msg = null;
					return true;
				}

				if (msg.PopupType == MsgType.PM_OBJECTIVE
					&& (Demo.ExportSettings.ExportFlags & EditFlags.Remove_EtproObjectivePopups) == EditFlags.Remove_EtproObjectivePopups) {
					msg = null;
					return true;
				}
			}

			if (msg.Type == base64MessageType_e.MSG_TEXT) {
				if ((Demo.ExportSettings.ExportFlags & EditFlags.Remove_EtproMessages) == EditFlags.Remove_EtproMessages) {
					msg = null;
					return true;
				}

				if (msg.Text == msgText_e.TEXT_REVIVED && (Demo.ExportSettings.ExportFlags & EditFlags.Remove_EtproReviveMessages) == EditFlags.Remove_EtproReviveMessages) {
					msg = null;
					return true;
				}

				if (msg.Text == msgText_e.TEXT_DYNAMITE_SET
					|| msg.Text == msgText_e.TEXT_DYNAMITE_ARMING
					|| msg.Text == msgText_e.TEXT_DYNAMITE_DEFUSING
					|| msg.Text == msgText_e.TEXT_DYNAMITE_ARMED
					|| msg.Text == msgText_e.TEXT_DYNAMITE_FRIENDLYOBJ) {
					if ((Demo.ExportSettings.ExportFlags & EditFlags.Remove_EtproDynamiteMessages) == EditFlags.Remove_EtproDynamiteMessages) {
						msg = null;
						return true;
					}
				}

				if (msg.Text == msgText_e.TEXT_LANDMINE_ARMED
					|| msg.Text == msgText_e.TEXT_LANDMINE_ARMING
					|| msg.Text == msgText_e.TEXT_LANDMINE_CANNOT
					|| msg.Text == msgText_e.TEXT_LANDMINE_DEFUSED
					|| msg.Text == msgText_e.TEXT_LANDMINE_DEFUSING
					|| msg.Text == msgText_e.TEXT_LANDMINE_REPORTED
					|| msg.Text == msgText_e.TEXT_LANDMINE_TOOMANY) {
					if ((Demo.ExportSettings.ExportFlags & EditFlags.Remove_EtproLandmineMessages) == EditFlags.Remove_EtproLandmineMessages) {
						msg = null;
						return true;
					}
				}

				if (msg.Text == msgText_e.TEXT_CONSTRUCTING
					|| msg.Text == msgText_e.TEXT_REPAIRED_MG
					|| msg.Text == msgText_e.TEXT_WARNING_CONSTRUCTION) {
					if ((Demo.ExportSettings.ExportFlags & EditFlags.Remove_EtproConstructionMessages) == EditFlags.Remove_EtproConstructionMessages) {
						msg = null;
						return true;
					}
				}

				if (msg.Text == msgText_e.TEXT_SATCHEL_DISARMED
					|| msg.Text == msgText_e.TEXT_SATCHEL_DISARMING) {
					if ((Demo.ExportSettings.ExportFlags & EditFlags.Remove_EtproSatchelMessages) == EditFlags.Remove_EtproSatchelMessages) {
						msg = null;
						return true;
					}
				}
			}
			msg = null;
			return false;
		}

		public override bool RemoveServerCommand(ServerCommand command) {
			if (command.IsETPROCommand && (Demo.ExportSettings.ExportFlags & EditFlags.Allow_ETPROExport) == EditFlags.Allow_ETPROExport) {
				if (RemoveETPROCommand(command)) {
					return true;
				}
			}

			// remove all normal server chat messages
			if (command.IsServerChatMessage && (Demo.ExportSettings.ExportFlags & EditFlags.Remove_ServerMessages) == EditFlags.Remove_ServerMessages) {
				return true;
			}

			// remove connection messages
			if (command.IsServerChatMessage && (Demo.ExportSettings.ExportFlags & EditFlags.Remove_ConnectMessages) == EditFlags.Remove_ConnectMessages) {
				var parts = command.FullCommand.Replace("\n", "").Split();
				if (parts.Length > 1 && parts[(parts.Length - 1)].Trim('"').ToLower().Equals("connected")) {
					return true;
				}
			}

			// remove disconnection messages
			if (command.IsServerChatMessage && (Demo.ExportSettings.ExportFlags & EditFlags.Remove_DisConnectMessages) == EditFlags.Remove_DisConnectMessages) {
				var parts = command.FullCommand.Replace("\n", "").Split();
				if (parts.Length > 1 && parts[(parts.Length - 1)].Trim('"').ToLower().Equals("disconnected")) {
					return true;
				}
			}

			// remove all chat messages
			if (command.IsChatMessage && (Demo.ExportSettings.ExportFlags & EditFlags.Remove_ChatMessages) == EditFlags.Remove_ChatMessages) {
				return true;
			}
			return false;
		}

		public override void OnWritePlayerState(ref PlayerState player) {
			if ((Demo.ExportSettings.ExportFlags & EditFlags.Remove_PickupMessages) == EditFlags.Remove_PickupMessages) {
				for (int i = 0; i < player.events.Length; i++) {
					if (player.events[i] != 0 && (player.events[i] & ~Demo.Config.EV_EVENT_BITS) == (int)ET_EventType.EV_ITEM_PICKUP) {
						player.events[i] = 0;
					}
				}
			}
		}
	}
}
