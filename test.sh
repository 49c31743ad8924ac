#!/bin/bash
# Starts the site, checks its jobs over HTTP and stops it.
cd "$(dirname "$0")" || exit 1
setsid ./start.sh > test.log 2>&1 &
trap "kill -- -$!" EXIT
u=http://127.0.0.1:8080
for i in {1..300}; do curl -sfo /dev/null $u/ && break; sleep 1; done
passed=0 failed=0
check() {
    if eval "$2"; then ((passed++)); else ((failed++)); echo "failed: $1"; fi
}
check index "curl -sf $u/ | grep -q '<h1>Home</h1>'"
check about "curl -sf $u/Home/About | grep -q 'Your application description page.'"
check contact "curl -sf $u/Home/Contact | grep -q 'Your contact page.'"
xml() { unzip -p test.xlsx xl/$1.xml | grep -o '<[tv]>[^<]*' | cut -c4- | xargs; }
# Posts the models given; expects a sheet and a chart each, with the controller's rows.
exported() {
    local a=() i
    for i; do a+=(--data-urlencode "ChartModel=$i"); done
    curl -sf $u/Home/ExportChart "${a[@]}" -o test.xlsx || return 1
    [ $(unzip -l test.xlsx | grep -c charts/chart) = $# ] && [ $(unzip -l test.xlsx | grep -c worksheets/sheet) = $# ] &&
        [ "$(xml sharedStrings)" = "Xvalue YValue1 John Jake Peter James Mary" ] || return 1
    for i in $(seq $#); do [ "$(xml worksheets/sheet$i)" = "0 1 2 10 3 12 4 18 5 11 6 9.7" ] || return 1; done
}
m='{"exportSettings":{"type":"xlsx","fileName":"Chart","orientation":"portrait"}}'
check "export of three charts" "exported '$m' '$m' '$m'"
check "export of one chart" "exported '$m'"
check "export skipping an unknown key" "exported '{\"legend\":1,${m:1}' '$m'"
echo "$passed passed, $failed failed"
((failed == 0))
