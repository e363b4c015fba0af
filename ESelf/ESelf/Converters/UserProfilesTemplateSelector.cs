/*
 * Chooses a list item template per UserProfile: Id 0 gets CreateProfileTemplate, any other Id gets
 * UserProfileTemplate, and items that are not profiles get null.
 */
using ESelf.Models;
using Xamarin.Forms;

namespace ESelf.Converters
{
    public class UserProfilesTemplateSelector : DataTemplateSelector
    {
        public DataTemplate UserProfileTemplate { get; set; }
        public DataTemplate CreateProfileTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is UserProfile profile)
            {
                // Both templates are assigned from outside, so a template that is never set is
                // returned as null.
                if (profile.Id == 0)
                    return CreateProfileTemplate;

                return UserProfileTemplate;
            }
            else
            {
                return null;
            }
        }
    }
}
