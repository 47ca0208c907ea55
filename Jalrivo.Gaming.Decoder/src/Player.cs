using System;
using System.Collections.Generic;
using System.Text;

namespace Jalrivo.Gaming.Decoder
{
    public class Player : IPlayer
    {
        #region Variables

        public static bool ClearDataOnDisconnect;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the origin of the player
        /// </summary>
        public IVector3d Origin
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether the player's name should be replaced
        /// , if else the players current name is used.
        /// </summary>
        public bool ReplaceName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether the player's popups
        /// should be added to the popup queue or not
        /// </summary>
        public bool ShowPopups
        {
            get;
            set;
        }

        public bool ShowSelfkills
        {
            get;
            set;
        }

        public bool ShowTeamkills
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the player's team from the player's teamnum property
        /// </summary>
        public Team Team
        {
            get
            {
                int teamNum = GetIntValue(PlayerFlags.T);

                // For some reason q3 servers update team value after e.g. connection
                // so we cannot rely on 'teamnum' as with other games... wierd.
                // Therefore we grab it it from the model's skin in 'infostring' and prase direcly.
                if (_type == SupportedGame.Q3)
                {
                    if (teamNum == 0)
                    {
                        if (GetValue(PlayerFlags.model).Contains("red"))
                        {
                            teamNum = 1;
                        }
                        if (GetValue(PlayerFlags.model).Contains("blue"))
                        {
                            teamNum = 2;
                        }
                        if (teamNum == 0)
                        {
                            teamNum = 1;
                        }
                    }
                }

                if (teamNum < 3)
                {
                    if (_type == SupportedGame.Q3)
                    {
                        // Q3 Team value needs to be corrected
                        // no idea why its different from other games
                        teamNum += 10;
                    }
                    return (Team)teamNum;
                }
                else
                {
                    return Team.Spectator;
                }
            }
        }

        /// <summary>
        /// Gets a value if the player is a spectator
        /// </summary>
        public bool IsSpectator
        {
            get
            {
                return GetIntValue(PlayerFlags.T) > 2;
            }
        }

        /// <summary>
        /// Gets a value if the player is not a spectator
        /// </summary>
        public bool IsTeamPlayer
        {
            get
            {
                return GetIntValue(PlayerFlags.T) < 3;
            }
        }

        public bool IsShoutCaster
        {
            get
            {
                return GetBoolValue(PlayerFlags.SC);
            }
        }

        public bool IsTVCaster
        {
            get
            {
                return GetBoolValue(PlayerFlags.TV);
            }
        }

        /// <summary>
        /// Gets the player's info id string
        /// </summary>
        public string InfoString
        {
            get
            {
                StringBuilder userInfo = new StringBuilder();

                foreach (PlayerFlags key in _playerInfo.Keys)
                {
                    string value = _playerInfo[key];

                    // Skip the first ten keys
                    // Keys 0 through 9 are internal values only on the server
                    int keyId = (int)key;

                    if (keyId >= 10)
                    {
                        // If we shouldn't replace the name
                        // or if the flag doesn't equal name, just use the known value
                        if (!ReplaceName)
                        {
                            userInfo.Append(key.ToString().ToLower() + "\\" + value + "\\");
                        }
                        else if (key != PlayerFlags.N)
                        {
                            userInfo.Append(key.ToString().ToLower() + "\\" + value + "\\");
                        }
                        else
                        {
                            // Want the replaced name, get it now.
                            userInfo.Append(key.ToString().ToLower() + "\\" + ReplacedName + "\\");
                        }
                    }
                }

                if (userInfo.Length < 1)
                    return "";

                return userInfo.ToString().Substring(0, userInfo.Length - 1);
            }
        }

        /// <summary>
        /// Gets or sets the player's Name
        /// </summary>
        public string Name
        {
            get
            {
                return GetValue(PlayerFlags.N);
            }
            set
            {
                _playerInfo[PlayerFlags.N] = value;
            }
        }

        /// <summary>
        /// Gets or sets the replaced name of the player
        /// </summary>
        public string ReplacedName
        {
            get
            {
                return GetValue(PlayerFlags.REPLACED_NAME);
            }
            set
            {
                _playerInfo[PlayerFlags.REPLACED_NAME] = value;
            }
        }

        /// <summary>
        /// Gets the Clean Name of the player, no colors, no funny characters
        /// </summary>
        public string CleanName
        {
            get { return Library.CleanString(GetValue(PlayerFlags.N)); }
        }

        /// <summary>
        /// Gets whether the player is connected or not
        /// </summary>
        public bool Connected
        {
            get { return GetBoolValue(PlayerFlags.CONNECTED) && _playerInfo.Count > 5; }
        }

        /// <summary>
        /// Gets or sets the client num of the player
        /// </summary>
        public int ClientNum
        {
            get
            {
                return GetIntValue(PlayerFlags.ID);
            }
            set
            {
                _playerInfo[PlayerFlags.ID] = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the amount of team kills the player has
        /// </summary>
        public int TeamKills
        {
            get
            {
                return GetIntValue(PlayerFlags.TEAMKILLS);
            }
            set
            {
                _playerInfo[PlayerFlags.TEAMKILLS] = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the amount of deaths the player has
        /// </summary>
        public int Deaths
        {
            get
            {
                return GetIntValue(PlayerFlags.DEATHS);
            }
            set
            {
                _playerInfo[PlayerFlags.DEATHS] = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the amount of kills the player has
        /// </summary>
        public int Kills
        {
            get
            {
                return GetIntValue(PlayerFlags.KILLS);
            }
            set
            {
                _playerInfo[PlayerFlags.KILLS] = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the amount of self kills the player has
        /// </summary>
        public int SelfKills
        {
            get
            {
                return GetIntValue(PlayerFlags.SELFKILLS);
            }
            set
            {
                _playerInfo[PlayerFlags.SELFKILLS] = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the amount of damage given the player has
        /// </summary>
        public int DamageGiven
        {
            get
            {
                return GetIntValue(PlayerFlags.DAMAGE_GIVEN);
            }
            set
            {
                _playerInfo[PlayerFlags.DAMAGE_GIVEN] = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the amount of damage taken from the player
        /// </summary>
        public int DamageTaken
        {
            get
            {
                return GetIntValue(PlayerFlags.DAMAGE_TAKEN);
            }
            set
            {
                _playerInfo[PlayerFlags.DAMAGE_TAKEN] = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the amount of team damage the player has
        /// </summary>
        public int TeamDamage
        {
            get
            {
                return GetIntValue(PlayerFlags.TEAM_DAMAGE);
            }
            set
            {
                _playerInfo[PlayerFlags.TEAM_DAMAGE] = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the player's efficiency
        /// </summary>
        public int Efficiency
        {
            get
            {
                return GetIntValue(PlayerFlags.EFFICIENCY);
            }
            set
            {
                _playerInfo[PlayerFlags.EFFICIENCY] = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the amount of scored points the player has
        /// </summary>
        public int Score
        {
            get
            {
                return GetIntValue(PlayerFlags.SCORE);
            }
            set
            {
                _playerInfo[PlayerFlags.SCORE] = value.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the amount of gibs the player has
        /// </summary>
        public int Gibs
        {
            get
            {
                return GetIntValue(PlayerFlags.GIBS);
            }
            set
            {
                _playerInfo[PlayerFlags.GIBS] = value.ToString();
            }
        }

        #endregion

        #region Fields

        private Dictionary<PlayerFlags, string> _playerInfo = new Dictionary<PlayerFlags, string>();
        private SupportedGame _type = SupportedGame.None;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Player class
        /// </summary>
        /// <param name="infoString">The infostring of the configstring of a player</param>
        /// <param name="clientNum">The client number of the player</param>
        public Player(string infoString, int clientNum, SupportedGame type)
        {
            _type = type;

            _playerInfo[PlayerFlags.KILLS] = "0";
            _playerInfo[PlayerFlags.TEAMKILLS] = "0";
            _playerInfo[PlayerFlags.DEATHS] = "0";
            _playerInfo[PlayerFlags.ID] = clientNum.ToString();
            _playerInfo[PlayerFlags.CONNECTED] = "0";
            _playerInfo[PlayerFlags.SELFKILLS] = "0";
            _playerInfo[PlayerFlags.DAMAGE_GIVEN] = "0";
            _playerInfo[PlayerFlags.DAMAGE_TAKEN] = "0";
            _playerInfo[PlayerFlags.TEAM_DAMAGE] = "0";
            _playerInfo[PlayerFlags.EFFICIENCY] = "0";
            _playerInfo[PlayerFlags.SCORE] = "0";
            _playerInfo[PlayerFlags.GIBS] = "0";
            _playerInfo[PlayerFlags.REPLACED_NAME] = "";

            if ((infoString == null) || (infoString == string.Empty))
            {
                OnPlayerDisconnect();
            }
            else
            {
                ShowPopups = true;

                ShowSelfkills = true;

                ShowTeamkills = true;

                ReplaceName = false;

                Update(infoString);
            }

        }

        public Player(SupportedGame type)
        {
            _type = type;
            _playerInfo[PlayerFlags.KILLS] = "0";
            _playerInfo[PlayerFlags.TEAMKILLS] = "0";
            _playerInfo[PlayerFlags.DEATHS] = "0";
            _playerInfo[PlayerFlags.ID] = "-1";
            _playerInfo[PlayerFlags.CONNECTED] = "0";
            _playerInfo[PlayerFlags.SELFKILLS] = "0";
            _playerInfo[PlayerFlags.DAMAGE_GIVEN] = "0";
            _playerInfo[PlayerFlags.DAMAGE_TAKEN] = "0";
            _playerInfo[PlayerFlags.TEAM_DAMAGE] = "0";
            _playerInfo[PlayerFlags.EFFICIENCY] = "0";
            _playerInfo[PlayerFlags.SCORE] = "0";
            _playerInfo[PlayerFlags.GIBS] = "0";
            _playerInfo[PlayerFlags.REPLACED_NAME] = "";
        }

        #endregion

        #region Destructor

        /// <summary>
        /// Deinitializes the IPlayer instance.
        /// </summary>
        ~Player()
        {
            _playerInfo.Clear();
            _playerInfo = null;
        }

        #endregion

        #region Methods

        internal void Update(string infoString)
        {
            Dictionary<PlayerFlags, string> oldInfo = new Dictionary<PlayerFlags, string>(_playerInfo);

            if ((infoString == null) || (infoString == string.Empty))
            {
                OnPlayerDisconnect();
            }
            else
            {
                OnPlayerConnect();

                string[] userInfoPart = infoString.Trim().Split('\\');

                for (int i = 0; i < userInfoPart.Length - 1; i = i + 2)
                {
                    // Parse the player info flag
                    PlayerFlags infoFlag = (PlayerFlags)Enum.Parse(typeof(PlayerFlags), userInfoPart[i], true);

                    // Get the info value as string
                    string value = userInfoPart[i + 1];

                    // Add parsed configstring value to dictionary
                    _playerInfo[infoFlag] = value;
                }
            }
        }

        #endregion

        #region Private Methods

        private void OnPlayerDisconnect()
        {
            if (ClearDataOnDisconnect == true)
            {
                _playerInfo.Clear();
            }
            _playerInfo[PlayerFlags.CONNECTED] = "0";
        }

        private void OnPlayerConnect()
        {
            _playerInfo[PlayerFlags.CONNECTED] = "1";
        }

        private bool GetBoolValue(PlayerFlags flag)
        {
            return (_playerInfo.ContainsKey(flag)) ? Convert.ToBoolean(int.Parse(_playerInfo[flag])) : false;
        }

        private bool GetBoolValue(PlayerFlags flag, Dictionary<PlayerFlags, string> data)
        {
            return (data.ContainsKey(flag)) ? Convert.ToBoolean(int.Parse(data[flag])) : false;
        }

        private int GetIntValue(PlayerFlags flag)
        {
            return (_playerInfo.ContainsKey(flag)) ? int.Parse(_playerInfo[flag]) : -1;
        }

        private int GetIntValue(PlayerFlags flag, Dictionary<PlayerFlags, string> data)
        {
            return (data.ContainsKey(flag)) ? int.Parse(data[flag]) : -1;
        }

        private float GetFloatValue(PlayerFlags flag)
        {
            return (_playerInfo.ContainsKey(flag)) ? float.Parse(_playerInfo[flag]) : -1;
        }

        private float GetFloatValue(PlayerFlags flag, Dictionary<PlayerFlags, string> data)
        {
            return (data.ContainsKey(flag)) ? float.Parse(data[flag]) : -1;
        }

        private string GetValue(PlayerFlags flag)
        {
            return (_playerInfo.ContainsKey(flag)) ? _playerInfo[flag] : string.Empty;
        }

        private string GetValue(PlayerFlags flag, Dictionary<PlayerFlags, string> data)
        {
            return (data.ContainsKey(flag)) ? data[flag] : string.Empty;
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            return CleanName;
        }

        #endregion

    }
}
