/// <summary>
/// SUIE Accordion: turns the other web parts of the Accordion web part's zone into a jQuery UI accordion.
/// </summary>
(function ($)
{
    /// <summary>
    /// The icons of the Accordion's Icon setting, as jQuery UI's accordion takes them.
    /// </summary>
    var icons =
    {
        arrow: { header: 'ui-icon-triangle-1-e', activeHeader: 'ui-icon-triangle-1-s' },
        plus: { header: 'ui-icon-plus', activeHeader: 'ui-icon-minus' },
        none: false
    };

    /// <summary>
    /// Builds an accordion for each Accordion web part that it is called on, from the settings that the web part holds:
    /// the other web parts of its zone become the sections, their titles the headers and their bodies the contents.
    /// </summary>
    $.fn.Accordion = function ()
    {
        return this.each(function ()
        {
            var webPart = $(this);
            var setting = function (name)
            {
                return $.trim(webPart.find('.SUIEAccordion' + name).text());
            };

            if (setting('Enabled') !== 'True')
            {
                return;
            }

            var cells = webPart.closest('td[id^=MSOZoneCell_WebPart]').parent().siblings().children('td[id^=MSOZoneCell_WebPart]');
            var accordion = $('<div class="SUIEAccordionSections"></div>');
            cells.each(function ()
            {
                accordion.append($(this).find('.ms-WPTitle').first(), $(this).find('.ms-WPBody').first());
            });

            $('<tr><td></td></tr>').insertBefore(cells.first().parent()).children().append(accordion);
            cells.hide();

            // jQuery UI 1.10: heightStyle stands for 1.8's autoHeight and clearStyle.
            accordion.accordion({
                active: setting('FirstItemOpened') === 'True' ? 0 : false,
                heightStyle: setting('ClearStyle') === 'True' || setting('AutoHeight') !== 'True' ? 'content' : 'auto',
                collapsible: setting('Collapsible') === 'True',
                icons: icons[setting('Icon')],
                event: setting('Event')
            });
        });
    };
})(jQuery);
