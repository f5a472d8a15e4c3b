/*
 * Serves the per-instance users-statistics gadget: it renders the history chart model, shows and
 * saves the gadget's settings form, and can refill the history with random test data. Settings
 * live in one Dynamic Data Store, found by each gadget's Guid, and history points live in a second
 * store that the scheduled job also writes to. Every action first resolves settings through
 * LoadSettings, then builds the view model with LoadUsersHistory, so each action renders the same
 * Index view shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.Mvc;
using UsersGadget.Models;
using EPiServer.Data.Dynamic;
using EPiServer.Personalization;
using EPiServer.Shell.Gadgets;
using EPiServer.Shell.Gadgets.Contracts;

namespace UsersGadget.Controllers
{
    /// <summary>
    /// Gadget which provides current users statistics
    /// </summary>
    [Gadget]
    public class UsersController : Controller
    {
        /// <summary>
        /// Both stores are opened lazily by the properties below and reused for the rest of this
        /// controller instance.
        /// </summary>
        private DynamicDataStore<Settings> _gadgetSettingsStore;
        private DynamicDataStore<UsersHistoryInformation> _gadgetUserInformationStore;

        private DynamicDataStore<Settings> GadgetSettingsStore
        {
            get
            {
                if (_gadgetSettingsStore == null)
                {
                    _gadgetSettingsStore = DynamicDataStore<Settings>.CreateStore(false);
                }

                return _gadgetSettingsStore;
            }
        }

        private DynamicDataStore<UsersHistoryInformation> GadgetUserInformationStore
        {
            get
            {
                if (_gadgetUserInformationStore == null)
                {
                    _gadgetUserInformationStore = DynamicDataStore<UsersHistoryInformation>.CreateStore(false);
                }

                return _gadgetUserInformationStore;
            }
        }

        /// <summary>
        /// Main entry point for the gadget
        /// </summary>
        /// <param name="gadgetId">Gadget instance's guid</param>
        /// <returns>Rendered result</returns>
        public ActionResult Index(Guid gadgetId)
        {
            // Settings may be unsaved defaults if this gadget instance has never been configured.
            Settings gadgetSettings = LoadSettings(gadgetId);


            return View(LoadUsersHistory(gadgetSettings));
        }

        /// <summary>
        /// Build result model
        /// </summary>
        /// <param name="settings">Gadget settings</param>
        /// <returns>Result model</returns>
        public UsersHistoryModel LoadUsersHistory(Settings settings)
        {
            // The model takes every stored history point, with no filtering or sorting here, plus
            // a copy of the four display settings.
            var _model = new UsersHistoryModel();

            _model.UsersHistory = GadgetUserInformationStore.ToList<UsersHistoryInformation>();
            _model.Height = settings.Height;
            _model.RoleToShow = settings.RoleToShow;
            _model.ShowSubscriberInformation = settings.ShowSubscriberInformation;
            _model.ShowUserInformation = settings.ShowUserInformation;

            return _model;
        }

        /// <summary>
        /// Provide setting fore for gadget.
        /// </summary>
        /// <param name="gadgetId">Gadget instance's guid</param>
        /// <returns>Render result</returns>
        [GadgetAction(ActionType.Settings, TextResourceKey = "Edit", ResourceType = typeof(EPiServer.Shell.UI.Views.Shared.SharedResources))]
        public ActionResult Configure(Guid gadgetId)
        {
            var gadgetSettings = LoadSettings(gadgetId);
            return View(gadgetSettings);
        }

        /// <summary>
        /// Store new gadget settings.
        /// </summary>
        /// <param name="gadgetId">Gadget instance's guid</param>
        /// <param name="gadgetSettings">Gadget settings model</param>
        /// <returns>Render result</returns>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult StoreConfiguration(Guid gadgetId, [Bind(Exclude = "gadgetId")] Settings gadgetSettings)
        {
            // The saved instance comes from the store (or is a default), so its GadgetId comes
            // from the route argument and not from the posted form, whose gadgetId is excluded
            // from binding.
            var settings = LoadSettings(gadgetId);

            settings.RoleToShow = gadgetSettings.RoleToShow;
            settings.Height = gadgetSettings.Height;
            settings.ShowUserInformation = gadgetSettings.ShowUserInformation;
            settings.ShowSubscriberInformation = gadgetSettings.ShowSubscriberInformation;

            // After saving, the gadget re-renders the Index view directly instead of redirecting.
            GadgetSettingsStore.Save(settings);

            var _model = LoadUsersHistory(settings);

            return View("Index", _model);
        }

        /// <summary>
        /// Load and crearte if necessary gadget settings from DDS
        /// </summary>
        /// <param name="gadgetId">Gadget instance's guid</param>
        /// <returns>Gadget settings</returns>
        private Settings LoadSettings(Guid gadgetId)
        {
            // The lookup matches the stored GadgetId property by name; when several items match,
            // only the first is used.
            var _settings = GadgetSettingsStore.Find("GadgetId", gadgetId).FirstOrDefault<Settings>();

            if (_settings == null)
            {
                // Defaults are returned but not saved; they reach the store only through
                // StoreConfiguration.
                _settings = new Settings(gadgetId);

                _settings.Height = 300;
                // First throws when the role provider returns no roles, so at least one role must
                // exist.
                _settings.RoleToShow = Roles.GetAllRoles().First();
                _settings.ShowSubscriberInformation = true;
                _settings.ShowUserInformation = true;
            }

            return _settings;
        }

        /// <summary>
        /// Generate data points for testing reasons
        /// </summary>
        /// <param name="gadgetId">Gadget instance's guid</param>
        /// <param name="data">Data generation settings</param>
        /// <returns>Rendered result</returns>
        public ActionResult GenerateDataForm(Guid gadgetId, [Bind(Exclude = "gadgetId")] GenerateData data)
        {
            // Deleting wipes all history, including points written by the scheduled job; the next
            // Save through GadgetUserInformationStore recreates the store.
            DynamicDataStore<UsersHistoryInformation>.DeleteStore(true);

            // With NumDays = 3 the points fall on now-3, now-2 and now-1 days, so today is not
            // included.
            var _date = DateTime.Now.AddDays(-data.NumDays);
            int _minCount = 0;
            int _maxCount;

            for (int i = 0; i < data.NumDays; i++)
            {
                var _currentDate = _date.AddDays(i);

                var _usersInformation = new UsersHistoryInformation();

                // Each day gets its own band of five values that rises with the day: day 0 draws
                // Count from 0..4, day 1 from 5..9, day 2 from 10..14. Role counts use half of
                // each bound, so day 0 gives 0..1 and day 1 gives 2..4.
                _maxCount = _minCount + 5;
                _usersInformation.Count = this.RandomNumber(_minCount, _maxCount);
                _usersInformation.Date = _currentDate;
                // The subscriber count is drawn below the day's user count, and it is 0 when Count
                // is 0.
                _usersInformation.SubscriberCount = this.RandomNumber(0, _usersInformation.Count);
                _usersInformation.Roles = new List<RoleInformation>();

                foreach(var _role in Roles.GetAllRoles())
                {
                    var _roleInformation = new RoleInformation();

                    _roleInformation.Name = _role;
                    _roleInformation.Count = this.RandomNumber(_minCount / 2, _maxCount / 2);

                    _usersInformation.Roles.Add(_roleInformation);
                }

                GadgetUserInformationStore.Save(_usersInformation);

                _minCount = _maxCount;
            }
            
            var _model = LoadUsersHistory(LoadSettings(gadgetId));

            return View("Index", _model);
        }

        /// <summary>
        /// Get random number from interval
        /// </summary>
        /// <param name="minValue">Inteval minimum</param>
        /// <param name="maxValue">Interval maximum</param>
        /// <returns>Generated number</returns>
        public int RandomNumber(int minValue, int maxValue)
        {
            // A new generator is seeded from a fresh Guid on each call, so calls made in quick
            // succession do not repeat the same sequence.
            Random random = new Random(Guid.NewGuid().GetHashCode());

            // Random.Next throws when the minimum exceeds the maximum, so reversed bounds are
            // swapped first.
            if (maxValue < minValue)
            {
                int t = minValue;

                minValue = maxValue;
                maxValue = t;
            }

            // The upper bound is exclusive, so (0, 5) returns 0 to 4, and equal bounds return that
            // value.
            return (random.Next(minValue, maxValue));
        } 
    }
}
