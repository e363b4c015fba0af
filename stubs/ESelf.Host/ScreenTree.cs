// Part of the platform stand-in: the views on the page, in drawing order, with the items of
// list and carousel views realised from their templates as the platform realises them.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace ESelf.Host
{
    public static class ScreenTree
    {
        private static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> Realised =
            new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();

        public static IEnumerable<Element> Roots()
        {
            if (Application.Current?.MainPage != null)
                yield return Application.Current.MainPage;
            foreach (var popup in PopupNavigation.Instance.PopupStack)
                yield return popup;
        }

        public static IEnumerable<Element> Walk(IEnumerable<Element> roots, bool visibleOnly = false)
        {
            foreach (var root in roots)
            {
                if (root == null || visibleOnly && root is VisualElement visual && !visual.IsVisible)
                    continue;
                yield return root;
                foreach (var element in Walk(Children(root), visibleOnly))
                    yield return element;
            }
        }

        public static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case NavigationPage navigation:
                    return new Element[] { navigation.CurrentPage };
                case ContentPage page:
                    return new Element[] { page.Content };
                case ScrollView scroll:
                    return new Element[] { scroll.Content };
                case ContentView view:
                    return new Element[] { view.Content };
                case Layout<View> layout:
                    return layout.Children;
                case ItemsView items:
                    return Items(items);
                default:
                    return Enumerable.Empty<Element>();
            }
        }

        /// <summary>
        /// One view per item, kept while the item stays in the source; the empty view when there
        /// are none.
        /// </summary>
        public static IList<View> Items(ItemsView itemsView)
        {
            var source = itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (source.Count == 0)
            {
                if (!(itemsView.EmptyView is View empty))
                    return new List<View>();
                // As the platform adds it: a logical child of the list, bound to the list's context.
                empty.Parent = itemsView;
                return new List<View> { empty };
            }

            // As the platform does once a carousel shows items: the item at its position is current.
            if (itemsView is CarouselView carousel && carousel.CurrentItem == null)
                carousel.CurrentItem = source[System.Math.Clamp(carousel.Position, 0, source.Count - 1)];

            var views = Realised.GetOrCreateValue(itemsView);
            foreach (var gone in views.Keys.Except(source).ToList())
                views.Remove(gone);
            var result = new List<View>();
            foreach (var item in source)
            {
                if (!views.TryGetValue(item, out var view))
                {
                    var template = itemsView.ItemTemplate is DataTemplateSelector selector
                        ? selector.SelectTemplate(item, itemsView)
                        : itemsView.ItemTemplate;
                    view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
                    view.BindingContext = item;
                    view.Parent = itemsView;
                    views[item] = view;
                }
                result.Add(view);
            }
            return result;
        }
    }
}
