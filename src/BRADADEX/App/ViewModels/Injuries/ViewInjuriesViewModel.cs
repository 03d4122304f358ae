/*
 * Loads the user's injuries once, in the constructor, blocking until the server answers; nothing
 * here reloads them.
 */
using BRADADEX.App.Models;
using BRADADEX.App.Services;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BRADADEX.App.ViewModels.Injuries
{
    public class ViewInjuriesViewModel
    {
        public List<UserInjuryModel> UserInjuries { get; set; }

        public ViewInjuriesViewModel()
        {
            UserInjuries = JsonConvert.DeserializeObject<List<UserInjuryModel>>(ApiHelper.Get("api/userinjury"));
        }
    }
}
