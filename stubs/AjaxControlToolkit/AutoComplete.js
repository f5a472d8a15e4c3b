// Stand-in for the AjaxControlToolkit's AutoCompleteExtender in the browser: lists the script service's
// completions of the text after the box's last delimiter; one chosen replaces that text.
function AutoCompleteExtender(settings) {
    var box = document.getElementById(settings.target), list = document.createElement('ul'), timer;
    list.id = settings.id + '_completionListElem';
    list.style.cssText = 'position:absolute;display:none;background:#fff;border:1px solid';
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
                    var entry = list.appendChild(document.createElement('li'));
                    entry.textContent = completion;
                    entry.addEventListener('mousedown', function () { box.value = text.substring(0, start) + completion; });
                });
                list.style.display = completions.length ? 'block' : 'none';
            };
            request.send(JSON.stringify({ prefixText: text.substring(start), count: settings.completionSetCount }));
        }, settings.completionInterval);
    });
}
