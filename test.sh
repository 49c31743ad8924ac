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
check "index" "curl -sf $u/ | grep -q '<h1>Home</h1>'"
check "about" "curl -sf $u/Home/About | grep -q 'Your application description page.'"
check "contact" "curl -sf $u/Home/Contact | grep -q 'Your contact page.'"
echo "$passed passed, $failed failed"
((failed == 0))
