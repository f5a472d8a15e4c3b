// Stand-in for the AjaxControlToolkit's AutoCompleteExtender in the browser: once the part of the text
// box's text after its last delimiter is minimumPrefixLength long, it waits completionInterval ms, asks
// the service method (a script service, in JSON) for at most completionSetCount completions of that
// part and lists them under the box; choosing one puts it in place of the part.
function AutoCompleteExtender(settings) {
    var box = document.getElementById(settings.target), list = document.createElement('ul'), timer;
    list.id = settings.id + '_completionListElem';
    list.style.cssText = 'position:absolute;display:none;margin:0;padding:0;list-style:none;background:#fff;border:1px solid #888;cursor:default';
    box.parentNode.insertBefore(list, box.nextSibling);
    box.setAttribute('autocomplete', 'off');
    box.addEventListener('blur', function () { list.style.display = 'none'; });
    box.addEventListener('input', function () {
        var text = box.value, start = 0;
        for (var i = 0; i < text.length; i++)
            if (settings.delimiterCharacters.indexOf(text.charAt(i)) >= 0) start = i + 1;
        clearTimeout(timer);
        list.style.display = 'none';
        if (text.length - start < settings.minimumPrefixLength) return;
        timer = setTimeout(function () {
            var request = new XMLHttpRequest();
            request.open('POST', settings.servicePath + '/' + settings.serviceMethod);
            request.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
            request.onload = function () {
                var completions = JSON.parse(request.responseText).d;
                list.innerHTML = '';
                completions.forEach(function (completion) {
                    var entry = document.createElement('li');
                    entry.textContent = completion;
                    entry.addEventListener('mousedown', function () { box.value = text.substring(0, start) + completion; });
                    list.appendChild(entry);
                });
                list.style.display = completions.length ? 'block' : 'none';
            };
            request.send(JSON.stringify({ prefixText: text.substring(start), count: settings.completionSetCount }));
        }, settings.completionInterval);
    });
}
