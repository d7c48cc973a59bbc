/// <summary>
/// SUIE Tabber: turns the other web parts of the Tabber web part's zone into jQuery UI tabs inside the Tabber.
/// </summary>
(function ($)
{
    /// <summary>
    /// Builds tabs in each Tabber web part that it is called on, from the settings that the web part holds:
    /// the other web parts of its zone become the tabs, their titles the labels and their bodies the panels.
    /// </summary>
    $.fn.SUIETabber = function ()
    {
        return this.each(function ()
        {
            var webPart = $(this);
            var setting = function (name)
            {
                return $.trim(webPart.find('.SUIETabber' + name).text());
            };

            if (setting('Enabled') !== 'True')
            {
                return;
            }

            var cells = webPart.closest('td[id^=MSOZoneCell_WebPart]').parent().siblings().children('td[id^=MSOZoneCell_WebPart]');
            var tabs = $('<div class="SUIETabberTabs"><ul></ul></div>');
            cells.each(function ()
            {
                // The body keeps its id, the web part's, unique on the page.
                var body = $(this).find('.ms-WPBody').first();
                var label = $('<a></a>').attr('href', '#' + body.attr('id')).append($(this).find('.ms-WPTitle').first().children());
                tabs.children('ul').append($('<li></li>').append(label));
                tabs.append(body);
            });

            cells.hide();
            webPart.append(tabs);

            // jQuery UI 1.10 has no vertical tabs: Tabber.css lays them out.
            if (setting('Orientation') === 'vertical')
            {
                tabs.addClass('SUIETabberVertical');
            }

            tabs.tabs({ active: 0 });
        });
    };
})(jQuery);
